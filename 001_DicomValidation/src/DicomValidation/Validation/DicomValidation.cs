/*
 * Runs a configurable chain of checks over a media folder described by a DICOMDIR file and saves
 * one combined result report. initValidations, which needs setLogOutput first, creates the
 * checkers named in Init.validations, files the enabled ones into six stages (before, patient,
 * study, series, image, after) sorted by processNo, and hands each the shared report and logger.
 * start runs the before stage, parses DICOMDIR into a patient, study, series and image tree, walks
 * that tree calling each stage, and runs the closing checks. It then takes the worst result
 * through Validate and saves the report. stopValidation raises a flag that start polls to cancel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DicomValidation.Data;
using DicomValidation.LogOutput;
using DicomValidation.Report;
using DicomValidation.Validation.Exception;

namespace DicomValidation.Validation
{
    class ValidationMain
    {
        /// <summary>
        /// Required: initValidations throws without it, and addChecker passes it to every checker,
        /// so setLogOutput must come before initValidations.
        /// </summary>
        LogOutputIF logOutputer;
        /// <summary>
        /// A single report is shared by every checker through setDicomCheckResultXml; checkers
        /// write into it, and start fills its base information and saves it.
        /// </summary>
        DicomCheckReportXml dicomCheckResultXml;

        /// <summary>
        /// Optional listener; each use is null-checked, so runs without it skip the start/end and
        /// per-check notifications.
        /// </summary>
        private ValidationEventIF validationEvent = null;

        /// <summary>
        /// Set only by stopValidation and checked between phases and before each checker call;
        /// nothing in this class sets it back to false, so after one stop every later start cancels
        /// at its first check.
        /// </summary>
        private bool stop = false;

        /// <summary>
        /// DICOM raw image file check items
        /// </summary>
        List<BeforeValidationIF> beforeValidaters = new List<BeforeValidationIF>();

        /// <summary>
        /// Patient attribute check items (patient confirmation window)
        /// </summary>
        List<ValidationIF> patientValidaters = new List<ValidationIF>();

        /// <summary>
        /// Study/series/image check target 
        /// (storage destination confirmation window to image confirmation window)
        /// </summary>
        List<ValidationIF> studyValidaters = new List<ValidationIF>();
        List<ValidationIF> seriesValidaters = new List<ValidationIF>();
        List<ValidationIF> imageValidaters = new List<ValidationIF>();

        /// <summary>
        /// Check after reading DICOMDIR / All images
        /// Check of total number of series, total of number of images of series
        /// </summary>
        List<AfterValidationIF> afterValidaters = new List<AfterValidationIF>();

        /// <summary>
        /// List including all check targets (before, patient, study, series, image, after)
        /// </summary>
        List<OutputIF> _validaters;
        /// <summary>
        /// Folder holding DICOMDIR; image file paths from DICOMDIR are combined with it, so they
        /// are relative to this folder.
        /// </summary>
        string rootFolder = "";

        /// <summary>
        /// Both paths are cleared at the start of each run and set only after the report is saved,
        /// so they stay empty when a run is cancelled or fails.
        /// </summary>
        string _resultReportFilePath = string.Empty;
        string _imageInfoFilePath = string.Empty;

        /// <summary>
        /// Initialize of check engine ValidationMain
        /// </summary>
        /// <param name="rootFolder">
        /// This should be the path to the DICOMDIR storage directory directly
        /// </param>
        public ValidationMain(string rootFolder)
        {
            dicomCheckResultXml = new DicomCheckReportXml(Init.output.templatePath);
            this.rootFolder = rootFolder;
        }

        public void setLogOutput(LogOutputIF logOutputer)
        {
            this.logOutputer = logOutputer;
        }

        public void setValidationEvent(ValidationEventIF validationEvent)
        {
            this.validationEvent = validationEvent;
        }

        /// <summary>
        /// Builds the stage lists and the flat _validaters list. Each call appends newly created
        /// instances to the stage lists, so calling it twice makes every enabled checker run twice.
        /// </summary>
        public void initValidations()
        {
            if (logOutputer == null)
            {
                throw new NullReferenceException("logOutputer is null. required setLogOutput calling.");
            }
            addChecker(Init.validations);

            // Built after addChecker has sorted each stage, so an index here follows stage order
            // and then processNo; notifyCheckResult reports this index to the listener.
            _validaters = new List<OutputIF>();
            _validaters.AddRange(beforeValidaters.ToArray());
            _validaters.AddRange(patientValidaters.ToArray());
            _validaters.AddRange(studyValidaters.ToArray());
            _validaters.AddRange(seriesValidaters.ToArray());
            _validaters.AddRange(imageValidaters.ToArray());
            _validaters.AddRange(afterValidaters.ToArray());
        }

        /// <summary>
        /// Null until initValidations has run.
        /// </summary>
        public List<OutputIF> Validaters
        {
            get
            {
                return _validaters;
            }
        }

        public string TargetRootDir
        {
            get
            {
                return rootFolder;
            }
            set
            {
                rootFolder = value;
            }
        }

        public string ResultReportFilePath
        {
            get
            {
                return _resultReportFilePath;
            }
        }

        public string ImageInfoFilePath
        {
            get
            {
                return _imageInfoFilePath;
            }
        }

        public DicomCheckReportXml ResultReport
        {
            get
            {
                return dicomCheckResultXml;
            }
        }

        /// <summary>
        /// Returns the first enabled image-stage checker of this type, or null when none is
        /// configured or its check flag is off, since disabled checkers never enter the stage
        /// lists.
        /// </summary>
        public ImageInfo.Validation.PatientStudySummary PatientStudySummary
        {
            get
            {
                foreach (OutputIF validater in imageValidaters)
                {
                    if (validater is ImageInfo.Validation.PatientStudySummary)
                    {
                        return (ImageInfo.Validation.PatientStudySummary)validater;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Same lookup in the after stage; returns null when no enabled checker of this type
        /// exists.
        /// </summary>
        public OtherCheck.Validation.OtherDirDicomChecker OtherDirDicomChecker
        {
            get
            {
                foreach (OutputIF validater in afterValidaters)
                {
                    if (validater is OtherCheck.Validation.OtherDirDicomChecker)
                    {
                        return (OtherCheck.Validation.OtherDirDicomChecker)validater;
                    }
                }
                return null;
            }
        }

        public void start()
        {
            // Holds the id of the first patient reached. It names the report file when
            // auto-numbering is on, and it stays empty when a validation error ends the checks
            // before the first patient.
            string patientId = "";		// Patient ID for automatic naming of check result save file

            _resultReportFilePath = string.Empty;
            _imageInfoFilePath = string.Empty;

            // Recording start
            logOutputer.output(0, "開始");

            // Once this call returns, endInitialize in the finally block below runs for every
            // outcome.
            if (validationEvent != null)
            {
                validationEvent.startInitialize();
            }

            // Any StopException, thread abort or other exception escaping into this try marks the
            // report Cancel, logs an error and skips saving.
            try
            {
                string dicomdirPath = Path.Combine(rootFolder, "DICOMDIR");
                // Kept only to read the DICOMDIR creation time for the report; the file may not
                // exist.
                FileInfo dicomdirInfo = new FileInfo(dicomdirPath);

                // Get a list of DICOM image file paths of all patients from DICOMDIR
                try
                {
                    // Check at beginning (DICOM raw image file check)
                    logOutputer.output(1, "・DICOMDIR読み込み前のチェック 開始");
                    // Runs the before stage and also the beforeValidation hook of the patient,
                    // study, series and image checkers, all ahead of parsing DICOMDIR.
                    beforeValidate(rootFolder);
                    logOutputer.output(1, "・DICOMDIR読み込み前のチェック 終了");
                    if (stop) throw new StopException();

                    logOutputer.output(1, "・DICOMDIR読み込み 開始");

                    List<FileInfo> allImagePathList = new List<FileInfo>();
                    List<Patient> patientList = null;

                    // The parser depends on PDILv3CheckManager.Enabled; both return the patient
                    // tree as a List<Patient>.
                    if (DORSAREN.PDIChecker.PDILv3CheckManager.Enabled == true)
                    {
                        DDRManagerEx dDRManager = new DDRManagerEx(dicomdirPath);
                        patientList = dDRManager.GetImageFileList();
                    }
                    else
                    {
                        DDRManager dDRManager = new DDRManager(dicomdirPath);
                        patientList = dDRManager.GetImageFileList();
                    }

                    logOutputer.output(1, "・DICOMDIR読み込み 終了");

                    // With no patients, the run ends as Cancel without saving a report; the log
                    // message names the likely cause only for the parser that was used.
                    if (patientList == null || patientList.Count == 0)
                    {
                        if (DORSAREN.PDIChecker.PDILv3CheckManager.Enabled == true)
                        {
                            // When DICOMDIR analysis is not possible ... the possibility of being unable to read the DIR structure correctly
                            logOutputer.output(1, "・DICOMDIR解析不能…DIR構造を正しく読み取れなかった可能性があります。");
                        }
                        else
                        {
                            // When DICOMDIR analysis is not possible ... there is a possibility of problems in structure such as the order of tags
                            logOutputer.output(1, "・DICOMDIR解析不能…タグの順序など構造上の問題の可能性があります。");
                        }
                        throw new StopException();
                    }
                    if (stop) throw new StopException();

                    logOutputer.output(1, "・チェック件数");
                    // Logs one line per series with its image count before any image check starts.
                    foreach (Patient p in patientList)
                    {
                        foreach (Study st in p.study)
                        {
                            foreach (Series se in st.series)
                            {
                                logOutputer.output(2, "⇒ 患者名:" + p.name + " ,  検査日(ID):" + st.getStudyDate() + "(" + st.id + ") ,  シリーズ:" + se.number + ",  モダリティ:" + se.modality + ",  チェック件数:" + se.image.Count + "件");
                            }
                        }
                    }
                    if (stop) throw new StopException();

                    logOutputer.output(1, "・Imageファイルのチェック 開始");

                    // 		Sort DICOM image file path list for each patient
                    foreach (Patient patient in patientList)
                    {
                        // Only the first patient's id is kept; later patients do not change the
                        // file name.
                        if ("".Equals(patientId))
                        {
                            patientId = patient.id;
                        }

                        // Check for each patient
                        patientValidate(rootFolder, patient);

                        //Check image file path list for each sorted item
                        foreach (Study study in patient.study)
                        {
                            // Each level's checkers run before the levels below it, so a patient
                            // is checked before its studies and a series before its images.
                            studyValidate(rootFolder, patient, study);
                            foreach (Series series in study.series)
                            {
                                logOutputer.output(2, "⇒ 患者名:" + patient.name + " ,  検査日(ID):" + study.getStudyDate() + "(" + study.id + ") ,  シリーズ:" + series.number + ",  モダリティ:" + series.modality + ",  開始");
                                seriesValidate(rootFolder, patient, study, series);
                                foreach (Image image in series.image)
                                {
                                    // Polling per image lets a stop take effect within a long
                                    // series rather than only between phases.
                                    if (stop) throw new StopException();
                                    // imageValidate swallows ValidationException, so one failing
                                    // image does not end the walk. Its FileInfo is still added,
                                    // leaving one entry per DICOMDIR image in walk order.
                                    FileInfo imagePath = imageValidate(rootFolder, patient, study, series, image);
                                    allImagePathList.Add(imagePath);
                                }
                                logOutputer.output(2, "⇒ 患者名:" + patient.name + " ,  検査日(ID):" + study.getStudyDate() + "(" + study.id + ") ,  シリーズ:" + series.number + ",  モダリティ:" + series.modality + ",  終了");
                            }
                        }
                    }

                    logOutputer.output(1, "・Imageファイルのチェック 終了");
                    if (stop) throw new StopException();

                    logOutputer.output(1, "・後処理チェック 開始");
                    // Check finally
                    afterValidate(rootFolder, patientList, allImagePathList);
                    logOutputer.output(1, "・後処理チェック 終了");
                }
                catch (ValidationException)
                {
                    //Do not do anything even if an exception occurs because error has already been entered in dicomCheckResultXml
                    //Even at the time of error, necessary DICOM check and disk space check are continued after this.
                }
                //Serial number increment
                Init.addSerialNo();
                // Reached after a normal walk, or after a ValidationException escapes any phase;
                // that exception skips the remaining checks but the report is still saved. The
                // serial number is advanced first, so Init.no here is this run's number and also
                // appears in the auto-numbered file name.
                dicomCheckResultXml.setSerialNo(Init.no);
                //Enter inspection (remaining disk capacity check) device information
                dicomCheckResultXml.baseInfo.setAssigningAuthorityName(Init.medicalInstitutionName);

                //DB entry time (check date) registration
                dicomCheckResultXml.baseInfo.setCheckTime();
                //Media creation date entry
                if (dicomdirInfo.Exists)
                {
                    // Creation time is recorded only when DICOMDIR exists; otherwise the field is
                    // left as the report had it.
                    dicomCheckResultXml.baseInfo.setCreateTime(dicomdirInfo.CreationTime);
                }
                // The overall result is the worst result of all enabled checkers, as computed by
                // getAllValidate.
                dicomCheckResultXml.baseInfo.setCheckReslt(getAllValidate().ToString());
                // Each checker writes its collected results into the shared report here, so this
                // must come before save.
                output(dicomCheckResultXml);
                string[] resultReportFilePath;
                //file name / file output
                if (Init.output.autoNumbering)
                {

                    // The auto-numbered name is the number, a dash, a 14-digit local timestamp and
                    // the patient id in brackets; for example, run 7 with patient id 123 gives 7-,
                    // the timestamp, then [123].
                    resultReportFilePath = dicomCheckResultXml.save(Init.output.outputDirctory, Init.no + "-" + DateTime.Now.ToString("yyyyMMddHHmmss") + "[" + patientId + "]", Init.output.xslFilePath, Init.output.imageInfoXslFilePath);

                }
                else
                {
                    resultReportFilePath = dicomCheckResultXml.save(Init.output.outputDirctory, Init.output.outputFileName, Init.output.xslFilePath, Init.output.imageInfoXslFilePath);
                }

                // save returns the report path first and the image information path second; only
                // these assignments make the properties non-empty.
                _resultReportFilePath = resultReportFilePath[0];
                _imageInfoFilePath = resultReportFilePath[1];
            }
            catch (StopException)
            {
                // Stops, aborts and unexpected errors each mark the report Cancel and skip saving.
                // Stops and aborts log code 9000; other exceptions log code 9001 with the
                // exception message.
                dicomCheckResultXml.baseInfo.setCheckReslt("Cancel");
                logOutputer.error(new ErrorInfo(9000));
            }
            catch (System.Threading.ThreadAbortException)
            {
                dicomCheckResultXml.baseInfo.setCheckReslt("Cancel");
                logOutputer.error(new ErrorInfo(9000));
            }
            catch (System.Exception e)
            {
                dicomCheckResultXml.baseInfo.setCheckReslt("Cancel");
                logOutputer.error(new ErrorInfo(9001, e.Message));
            }
            finally
            {
                // Runs on every outcome, including cancel, balancing startInitialize.
                if (validationEvent != null)
                {
                    validationEvent.endInitialize();
                }
                logOutputer.output(0, "終了");
            }
        }

        /// <summary>
        /// Only sets the flag; the run stops at its next poll, which may come after the current
        /// checker finishes.
        /// </summary>
        public void stopValidation()
        {
            stop = true;
        }

        /// <summary>
        /// Creates every listed class by name whether or not its check flag is set, and gives each
        /// the check output path, shared report, logger, processNo, group name and description.
        /// Only entries with check set to true join a stage list and are run.
        /// </summary>
        public void addChecker(List<ValidationInfo> validationList)
        {
            foreach (ValidationInfo validation in validationList)
            {
                // Type.GetType needs an assembly-qualified name for types outside the calling
                // assembly and mscorlib; a name it cannot resolve gives null, and CreateInstance
                // then throws.
                Type type = Type.GetType(validation.className);
                OutputIF output = (OutputIF)Activator.CreateInstance(type);
                if (validation.check == true)
                {
                    // Stage names are compared case-sensitively. An unknown name puts the checker
                    // in no list, and a class lacking the stage's interface fails the cast with
                    // InvalidCastException.
                    if (validation.type.Equals("before"))
                    {
                        beforeValidaters.Add((BeforeValidationIF)output);
                    }
                    if (validation.type.Equals("patient"))
                    {
                        patientValidaters.Add((ValidationIF)output);
                    }
                    if (validation.type.Equals("study"))
                    {
                        studyValidaters.Add((ValidationIF)output);
                    }
                    if (validation.type.Equals("series"))
                    {
                        seriesValidaters.Add((ValidationIF)output);
                    }
                    if (validation.type.Equals("image"))
                    {
                        imageValidaters.Add((ValidationIF)output);
                    }
                    if (validation.type.Equals("after"))
                    {
                        afterValidaters.Add((AfterValidationIF)output);
                    }
                }
                output.setCheckOutPath(validation.checkOutPath);
                output.setDicomCheckResultXml(dicomCheckResultXml);
                output.setLogOutput(logOutputer);
                output.processNo = validation.processNo;
                output.CheckGroupName = validation.CheckGroupName;
                output.Discription = validation.Discription;
            }

            // Each stage runs in ascending processNo; List.Sort is not stable, so checkers with
            // equal processNo may run in any order.
            beforeValidaters.Sort(Compare);
            patientValidaters.Sort(Compare);
            studyValidaters.Sort(Compare);
            seriesValidaters.Sort(Compare);
            imageValidaters.Sort(Compare);
            afterValidaters.Sort(Compare);
        }

        /// <summary>
        /// Comparison function
        /// </summary>
        /// <param name="x">1st</param>
        /// <param name="y">2nd</param>
        /// <returns></returns>
        private int Compare(OutputIF x, OutputIF y)
        {
            if (x == null && y == null)
            {
                return 0;
            }
            if (x == null)
            {
                return -1;
            }
            if (y == null)
            {
                return 1;
            }
            return x.processNo.CompareTo(y.processNo);
        }

        /// <summary>
        /// Reports the checker's current result with its index in _validaters; a checker not in
        /// that list (index -1) raises no event.
        /// </summary>
        private void notifyCheckResult(OutputIF validater)
        {
            if (validationEvent != null)
            {
                int index = this._validaters.IndexOf(validater);
                if (index >= 0)
                {
                    validationEvent.checkResult(index, validater.getValidate());
                }
            }
        }

        /// <summary>
        /// Execution of DICOM raw image file check process
        /// </summary>
        /// <param name="rootFolder"></param>
        private void beforeValidate(string rootFolder)
        {
            foreach (var validater in beforeValidaters)
            {
                if (stop) throw new StopException();
                try
                {
                    validater.validation(rootFolder);
                }
                finally
                {
                    notifyCheckResult(validater);
                }
            }

            // The non-before stages get a beforeValidation call here, in stage order, before
            // DICOMDIR is read.
            foreach (var validater in patientValidaters)
            {
                if (stop) throw new StopException();
                try
                {
                    validater.beforeValidation(rootFolder);
                }
                finally
                {
                    notifyCheckResult(validater);
                }
            }

            foreach (var validater in studyValidaters)
            {
                if (stop) throw new StopException();
                try
                {
                    validater.beforeValidation(rootFolder);
                }
                finally
                {
                    notifyCheckResult(validater);
                }
            }

            foreach (var validater in seriesValidaters)
            {
                if (stop) throw new StopException();
                try
                {
                    validater.beforeValidation(rootFolder);
                }
                finally
                {
                    notifyCheckResult(validater);
                }
            }

            foreach (var validater in imageValidaters)
            {
                if (stop) throw new StopException();
                try
                {
                    validater.beforeValidation(rootFolder);
                }
                finally
                {
                    notifyCheckResult(validater);
                }
            }
        }

        /// <summary>
        /// Patient information check execution
        /// </summary>
        /// <param name="rootFolder"></param>
        /// <param name="patient"></param>
        private void patientValidate(string rootFolder, Patient patient)
        {
            foreach (var validater in patientValidaters)
            {
                if (stop) throw new StopException();
                try
                {
                    validater.validation(rootFolder, patient, null, null, null, null);
                }
                finally
                {
                    notifyCheckResult(validater);
                }
            }
        }

        /// <summary>
        /// Study / series / image information check execution
        /// </summary>
        /// <param name="rootFolder"></param>
        /// <param name="patient"></param>
        private void studyValidate(string rootFolder, Patient patient, Study study)
        {
            foreach (var validater in studyValidaters)
            {
                if (stop) throw new StopException();
                try
                {
                    validater.validation(rootFolder, patient, study, null, null, null);
                }
                finally
                {
                    notifyCheckResult(validater);
                }
            }
        }

        /// <summary>
        /// Execution of information check of series / image
        /// </summary>
        /// <param name="rootFolder"></param>
        /// <param name="patient"></param>
        /// <param name="series"></param>
        private void seriesValidate(string rootFolder, Patient patient, Study study, Series series)
        {
            foreach (var validater in seriesValidaters)
            {
                if (stop) throw new StopException();
                try
                {
                    validater.validation(rootFolder, patient, study, series, null, null);
                }
                finally
                {
                    notifyCheckResult(validater);
                }
            }
        }

        /// <summary>
        /// Execution of image information check
        /// </summary>
        /// <param name="rootFolder"></param>
        /// <param name="patient"></param>
        /// <param name="series"></param>
        /// <param name="image"></param>
        /// <returns></returns>
        private FileInfo imageValidate(string rootFolder, Patient patient, Study study, Series series, Image image)
        {
            // image.filePath is taken relative to rootFolder; the FileInfo is built even if the
            // file is missing, leaving the existence check to the checkers.
            string targetPath = Path.Combine(rootFolder, image.filePath);

            FileInfo fileInfo = new FileInfo(targetPath);
            try
            {
                foreach (var validater in imageValidaters)
                {
                    if (stop) throw new StopException();
                    try
                    {
                        validater.validation(rootFolder, patient, study, series, image, fileInfo);
                    }
                    finally
                    {
                        notifyCheckResult(validater);
                    }
                }
            }
            catch (ValidationException)
            {
            }
            // A ValidationException from any checker skips the remaining image checkers for this
            // image only; the FileInfo is returned either way.
            return fileInfo;
        }

        /// <summary>
        /// Post DICOMDIR analysis check execution
        /// </summary>
        /// <param name="rootPath"></param>
        /// <param name="list"></param>
        /// <param name="path"></param>
        private void afterValidate(string rootPath, List<Patient> list, List<FileInfo> imagePathList)
        {
            // Closing hooks run bottom-up, through the image, series, study and then patient
            // checkers, with the after stage last; each gets the full patient list and image file
            // list.
            foreach (var validater in imageValidaters)
            {
                if (stop) throw new StopException();
                try
                {
                    validater.afterValidation(rootPath, list, imagePathList);
                }
                finally
                {
                    notifyCheckResult(validater);
                }
            }
            foreach (var validater in seriesValidaters)
            {
                if (stop) throw new StopException();
                try
                {
                    validater.afterValidation(rootPath, list, imagePathList);
                }
                finally
                {
                    notifyCheckResult(validater);
                }
            }
            foreach (var validater in studyValidaters)
            {
                if (stop) throw new StopException();
                try
                {
                    validater.afterValidation(rootPath, list, imagePathList);
                }
                finally
                {
                    notifyCheckResult(validater);
                }
            }
            foreach (var validater in patientValidaters)
            {
                if (stop) throw new StopException();
                try
                {
                    validater.afterValidation(rootPath, list, imagePathList);
                }
                finally
                {
                    notifyCheckResult(validater);
                }
            }
            foreach (var validater in afterValidaters)
            {
                if (stop) throw new StopException();
                try
                {
                    validater.validation(rootPath, list, imagePathList);
                }
                finally
                {
                    notifyCheckResult(validater);
                }
            }
        }

        /// <summary>
        /// Check result collection output
        /// </summary>
        /// <param name="dicomCheckResultXml"></param>
        private void output(DicomCheckReportXml dicomCheckResultXml)
        {
            // No stop polling here: once this is reached, every enabled checker in every stage
            // writes its results.
            foreach (var validater in beforeValidaters)
            {
                validater.output();
            }
            foreach (var validater in patientValidaters)
            {
                validater.output();
            }
            foreach (var validater in studyValidaters)
            {
                validater.output();
            }
            foreach (var validater in seriesValidaters)
            {
                validater.output();
            }
            foreach (var validater in imageValidaters)
            {
                validater.output();
            }
            foreach (var validater in afterValidaters)
            {
                validater.output();
            }
        }

        /// <summary>
        /// Issuance of final check result
        /// </summary>
        /// <returns></returns>
        public Validate getAllValidate()
        {
            // Starts at NONE and keeps the most severe result seen. For PASS, WARNING, PASS the
            // outcome is WARNING; with no enabled checkers it stays NONE, which ToString shows as
            // ---.
            Validate validate = new Validate();
            foreach (var validater in beforeValidaters)
            {
                validate.setValidate(validater.getValidate());
            }
            foreach (var validater in patientValidaters)
            {
                validate.setValidate(validater.getValidate());
            }
            foreach (var validater in studyValidaters)
            {
                validate.setValidate(validater.getValidate());
            }
            foreach (var validater in seriesValidaters)
            {
                validate.setValidate(validater.getValidate());
            }
            foreach (var validater in imageValidaters)
            {
                validate.setValidate(validater.getValidate());
            }
            foreach (var validater in afterValidaters)
            {
                validate.setValidate(validater.getValidate());
            }
            return validate;
        }

    }

    /// <summary>
    /// Thrown inside start when a stop is requested or DICOMDIR yields no patients; start catches
    /// it and marks the report Cancel.
    /// </summary>
    class StopException : System.Exception
    {
        public StopException()
            : base("処理が中断されました。")
        {
        }
    }

    /// <summary>
    /// Accumulates the most severe result; the enum values order severity from NONE up to FATAL.
    /// </summary>
    public class Validate
    {
        public enum RSULT
        {
            NONE = 0
            ,PASS = 1
            ,WARNING = 2
            ,ERROR = 3
            ,FATAL = 4
        }

        /// <summary>
        /// Defaults to NONE, the lowest value, so the first setValidate with any other result
        /// replaces it.
        /// </summary>
        public Validate.RSULT validate;

        /// <summary>
        /// Validation result setting
        /// </summary>
        /// <param name="validate"></param>
        public void setValidate(Validate.RSULT validate)
        {
            // Only a more severe result replaces the stored one, so ERROR followed by PASS leaves
            // ERROR.
            if (this.validate < validate)
            {
                this.validate = validate;
            }
        }

        /// <summary>
        /// Description 
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // start stores this text, not the enum, as the report's check result; NONE, the value
            // when nothing was checked, falls through to ---.
            if (validate == Validate.RSULT.PASS)
            {
                return "パス";
            }
            else if (validate == Validate.RSULT.WARNING)
            {
                return "ワーニング";
            }
            else if (validate == Validate.RSULT.ERROR)
            {
                return "エラー";
            }
            else if (validate == Validate.RSULT.FATAL)
            {
                return "フェータル";
            }
            return "---";
        }
    }
}
