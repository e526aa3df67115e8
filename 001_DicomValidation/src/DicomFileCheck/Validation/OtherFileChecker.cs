/*
 * After all images are validated, looks for files missing from the image list inside the folder
 * directly under rootPath that contains the first image. Every such file, at any depth, is
 * reported with code 3041 and the result becomes ERROR; otherwise it is PASS.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace DicomFileCheck.Validation
{
    class OtherFileChecker : DicomValidation.Validation.AbstractValidation, DicomValidation.Validation.AfterValidationIF, DicomValidation.Validation.OutputIF
    {
        /// <summary>
        /// Needs at least one entry in imagePathList, and the first path must start with rootPath.
        /// Example: rootPath C:\Root and first image C:\Root\DICOM\IMAG\00000010.dcm give
        /// DICOM\IMAG\00000010.dcm after trimming, so C:\Root\DICOM is searched; an image lying
        /// directly in rootPath leaves no separator, and all of rootPath is searched.
        /// </summary>
        public void validation(string rootPath, List<DicomValidation.Data.Patient> list, List<FileInfo> imagePathList)
        {
            // rootPath = 「C:\Work\ユニットテストパス\Native（正常？）」
            // imagePath = 「C:\Work\ユニットテストパス\Native（正常？）\DICOM\IMAG\00000010.dcm」
            // とはいるときの
            // ユニットテストパスを取得する

            

            string imagePath = imagePathList[0].FullName;

            // rootPathを除外
            imagePath = imagePath.Substring(rootPath.Length);
            
            // 先頭の区切り文字を除外する
            Regex regex = new Regex("^" + Regex.Escape(Path.DirectorySeparatorChar.ToString()));
            // Removes one leading separator so the first path segment can be taken as the folder
            // name.
            imagePath = regex.Replace(imagePath, "");

            // DICOM部分を取得
            string DICOMFolderName = imagePath.Substring(0, imagePath.IndexOf(Path.DirectorySeparatorChar) < 0 ? 0 : imagePath.IndexOf(Path.DirectorySeparatorChar));

            // ユニットテストパスを取得
            string unitTestPath = Path.Combine(rootPath, DICOMFolderName);

            // Otherファイルチェック
            bool hasOther = isOtherCheck(unitTestPath, imagePathList);
            if (hasOther)
            {
                validate.setValidate(DicomValidation.Validation.Validate.RSULT.ERROR);
            }
            else
            {
                validate.setValidate(DicomValidation.Validation.Validate.RSULT.PASS);
            }
        }

        /// <summary>
        /// Recurses through folder and its subfolders and returns true if any file at any level is
        /// missing from imagePathList; every subfolder is still scanned after a hit, so all extra
        /// files get reported.
        /// </summary>
        private bool isOtherCheck(String folder, List<FileInfo> imagePathList)
        {
            Boolean result = false;

            try
            {
                // フォルダの中にあるファイルを取得
                String[] files = Directory.GetFiles(folder);

                foreach (String file in files)
                {
                    Boolean flag = true;

                    // もしファイルがimageFilsList（すべてのイメージファイルを格納したList）にあるかチェック
                    FileInfo fileInfo = new FileInfo(file);
                    foreach (FileInfo imageFileInfo in imagePathList)
                    {
                        // Exact, case-sensitive comparison of full paths; each file is checked
                        // against the whole list.
                        if (imageFileInfo.FullName.Equals(fileInfo.FullName))
                        {
                            flag = false;
                            break;
                        }
                    }

                    // もしimageFilesListに無かったらエラーを出力
                    if (flag)
                    {
                        //OtherFileChecker.3041=フォルダ内にOtherファイルがあります
                        setError(3041, file);
                        result = true;

                    }

                }

                // 下のフォルダもチェック
                String[] folders = Directory.GetDirectories(folder);
                foreach (String subFolder in folders)
                {
                    if ( isOtherCheck(subFolder, imagePathList) )
                    {
                        result = true;
                    }
                }
            }
            catch (DirectoryNotFoundException)
            {
                // フォルダが無くても知ったことではない
            }
            // A folder that does not exist leaves result false; other I/O exceptions are not
            // caught here.
            return result;
        }


    }
}
