<?xml version="1.0" encoding="utf-8"?>
<!-- 画像情報 -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" />
  <xsl:template match="/Report">
    <html>
      <head><meta charset="utf-8" /><title>画像情報</title></head>
      <body>
        <h1>画像情報</h1>
        <table border="1">
          <tr><th>患者ID</th><th>患者名</th><th>検査日</th><th>検査ID</th><th>モダリティ</th><th>シリーズ</th><th>画像数</th><th>サイズ(MB)</th></tr>
          <xsl:for-each select="PatientSummaryInfo/Record">
            <tr>
              <td><xsl:value-of select="PatientId" /></td>
              <td><xsl:value-of select="PatientName" /></td>
              <td><xsl:value-of select="StudyDate" /></td>
              <td><xsl:value-of select="StudyId" /></td>
              <td><xsl:value-of select="Modality" /></td>
              <td><xsl:value-of select="SeriesNo" /></td>
              <td><xsl:value-of select="PictureCount" /></td>
              <td><xsl:value-of select="PictureSize" /></td>
            </tr>
          </xsl:for-each>
        </table>
        <h2>PDI以外のフォルダ</h2>
        <table border="1">
          <tr><th>フォルダ</th><th>ファイル数</th><th>サイズ(MB)</th></tr>
          <xsl:for-each select="OtherDirInfo/Dir">
            <tr><td><xsl:value-of select="@name" /></td><td><xsl:value-of select="@fileCount" /></td><td><xsl:value-of select="@fileSize" /></td></tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
