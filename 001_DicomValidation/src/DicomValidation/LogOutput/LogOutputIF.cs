/*
 * Two callback contracts. LogOutputIF receives initialisation, indexed messages, errors and
 * warnings. ValidationEventIF is told when an inspection run starts, receives each check's result
 * by index and is told when the run ends.
 */
using DicomValidation.Data;
using DicomValidation.Validation;

namespace DicomValidation.LogOutput
{
    public interface LogOutputIF
    {
        void Init();

        void output(int index, string massage);

        void error(ErrorInfo massage);

        void warning(ErrorInfo massage);

    }

    public interface ValidationEventIF
    {
        /// <summary>
        /// 検査開始時の通知
        /// </summary>
        void startInitialize();

        /// <summary>
        /// 各検査結果の通知
        /// </summary>
        /// <param name="index"></param>
        /// <param name="result"></param>
        void checkResult(int index, Validate.RSULT result);

        /// <summary>
        /// 検査終了時の通知
        /// </summary>
        void endInitialize();
    }
}
