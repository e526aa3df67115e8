/*
 * Checks one series for an empty number, instance UID and modality, starting from PASS and
 * reporting each empty field separately through setError with the series' string form as detail.
 */
using System;
using DicomValidation.Data;
using System.IO;

namespace DicomDirCheck.Validation
{
    class SeriesTagChecker : DicomValidation.Validation.AbstractDetailValidation, DicomValidation.Validation.ValidationIF, DicomValidation.Validation.OutputIF
    {
        public override void validation(string rootPath, Patient patient, Study study, Series series, Image image, FileInfo fileInfo)
        {
            //正常値
            validate.setValidate(DicomValidation.Validation.Validate.RSULT.PASS);

            //シリーズ番号
            if ("".Equals(series.number))
            {
                // The three checks are independent, so one series can raise 2071, 2072 and 2073
                // together; a null value does not equal the empty string and is not reported.
                setError(2071, series.ToString());
                
                //DicomDirCheck.SeriesTagChecker.2071=シリーズ番号がSeriesタグにありません
            }

            //シリーズインスタンスUID
            if ("".Equals(series.instanceUID))
            {
                setError(2072, series.ToString());
                //DicomDirCheck.SeriesTagChecker.2072=シリーズインスタンスUIDがSeriesタグにありません
            }

            //モダリティ
            if ("".Equals(series.modality))
            {
                setError(2073, series.ToString());
                //DicomDirCheck.SeriesTagChecker.2073=モダリティがSeriesタグにありません

            }
        }
    }
}
