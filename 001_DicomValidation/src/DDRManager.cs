/*
 * Wraps a native DICOMDIR reader and turns its text output into a Patient → Study → Series → Image
 * tree. The constructor stores the DICOMDIR path and rejects a file that does not exist.
 * GetImageFileList fills a buffer through GetImgFileList2. It then walks the newline-separated
 * records in order and groups consecutive records into the tree.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections.Generic;

using DicomValidation.Data;

public class DDRManager
{
	#region - DLL Import -

	[DllImport("DDRMan.dll",CharSet=CharSet.Ansi)]
	private static extern uint GetImgFileList(string dirFile,StringBuilder pathListString );

	[DllImport("DDRMan.dll",CharSet=CharSet.Ansi)]
	private static extern uint GetImgFileList2(string dirFile,StringBuilder pathListString );

	[DllImport("DDRMan.dll",CharSet=CharSet.Ansi)]
	private static extern uint GetPatientList( string dirFile,StringBuilder patientListString );

	[DllImport("DDRMan.dll",CharSet=CharSet.Ansi)]
	private static extern uint GetImgInfo( string dirFile,StringBuilder pathInfoString );

	#endregion

	#region - Constructor -

	private DDRManager(){}

	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="dirPath">DIR "." Include path String </param>
	public DDRManager(string dirPath)
	{
		// The path is stored before the existence check, so the field is already set when the
		// constructor throws.
		this.DIRFilePath = dirPath;
        if (!(File.Exists(dirPath)))
        {
            throw new ApplicationException("DICOMDIR File NotFound (" + dirPath + ")");
        }
	}

	#endregion

	#region - Proerty -

	public string DIRFilePath		= string.Empty;

	public int MaxPathCount			= 500;


	#endregion

	#region - Methods -

	public  List<Patient> GetImageFileList()
	{
		// Capacity allows 1000 characters per path for MaxPathCount paths, plus one for the
		// terminator; with the default of 500 that is 500,001.
		StringBuilder builder = new StringBuilder(1000 * MaxPathCount + 1);
		GetImgFileList2(this.DIRFilePath,builder);
		
		List<Patient> patients = new List<Patient>();
		if (builder.Length > 0)
		{
            Patient patient = new Patient();
            Study study = new Study();
            Series series = new Series();
            // Each line is one image record whose tab-separated fields are: 0 patient id, 1 name,
            // 2–5 study data (3 is the study UID), 6 series number, 7 series UID, 8 modality, 9
            // image UID and 10 file path.
            string[] CdInfoToken = builder.ToString().Split('\n');
            for (int j = 0; j < CdInfoToken.Length; j++)
            {
                bool flg = false;
                string[] strs = CdInfoToken[j].Split('\t');
                string modality = strs[8];
                // Records whose modality is PR, KO or SR are dropped and never create patient,
                // study or series nodes.
                switch (modality)
                {
                    case "PR":
                    case "KO":
                    case "SR":
                        continue;
                }

                // Grouping only compares with the previous kept record, so the input must list
                // each patient's records together; a patient id that reappears later gets a second
                // Patient entry.
                if (patient.id == null || !patient.id.Equals(strs[0]))
                {
                    patient = new Patient();
                    patient.id = strs[0];
                    patient.name = strs[1].Replace("^", "").Replace("=", " ");
                    patients.Add(patient);
                    flg = true;
                }
                // flg is true after a new patient, so a new Study is made without comparing
                // against the placeholder study from the previous patient. This also covers the
                // first record, where the placeholder's UID was never set.
                if (flg || !study.instanceUID.Equals(strs[3]))
                {
                    study = new Study(strs[2], strs[3], strs[4], strs[5]);
                    patient.study.Add(study);
                    flg = true;
                }
                // The same chaining applies here: a new patient or study always starts a new
                // series, even if the series UID matches the previous one.
                if (flg || !series.instanceUID.Equals(strs[7]))
                {
                    series = new Series();
                    series.number = strs[6];
                    series.instanceUID = strs[7];
                    series.modality = strs[8];
                    study.series.Add(series);
                    flg = true;
                }
                Image image = new Image();
                image.instanceUID = strs[9];
                image.filePath = strs[10];
                series.image.Add(image);
            }
        }

		return patients;
	}

	#endregion

}
