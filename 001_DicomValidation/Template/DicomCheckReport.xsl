<?xml version="1.0" encoding="utf-8"?>
<!-- 画像CD 妥当性検査チェックシート -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" />
  <xsl:template match="/Report">
    <html>
      <head><meta charset="utf-8" /><title>画像CD 妥当性検査チェックシート</title></head>
      <body>
        <h1>画像CD 妥当性検査チェックシート</h1>
        <table border="1">
          <tr><th>管理番号</th><td><xsl:value-of select="SerialNo" /></td></tr>
          <tr><th>施設名</th><td><xsl:value-of select="BaseInfo/AssigningAuthorityName" /></td></tr>
          <tr><th>メディア作成日時</th><td><xsl:value-of select="BaseInfo/CreateTime" /></td></tr>
          <tr><th>チェック日時</th><td><xsl:value-of select="BaseInfo/CheckTime" /></td></tr>
          <tr><th>チェック結果</th><td><xsl:value-of select="BaseInfo/CheckReslt" /></td></tr>
        </table>
        <h2>画像情報</h2>
        <table border="1">
          <tr><th>患者数</th><td><xsl:value-of select="PictureInfo/PatientCount" /></td></tr>
          <tr><th>検査数</th><td><xsl:value-of select="PictureInfo/StudyCount" /></td></tr>
          <tr><th>シリーズ数</th><td><xsl:value-of select="PictureInfo/SeriesCount" /></td></tr>
          <tr><th>画像数</th><td><xsl:value-of select="PictureInfo/PictureCount" /></td></tr>
          <tr><th>画像サイズ(MB)</th><td><xsl:value-of select="PictureInfo/PictureSize" /></td></tr>
          <tr><th>サイズランク</th><td><xsl:value-of select="PictureInfo/SizeRunk" /></td></tr>
        </table>
        <h2>チェック項目</h2>
        <table border="1">
          <xsl:for-each select="CheckResult/*/*">
            <tr><th><xsl:value-of select="local-name(..)" /></th><th><xsl:value-of select="local-name()" /></th><td><xsl:value-of select="." /></td></tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
