using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.CodeDom.Compiler;
using System.Reflection;
using System.IO;
using DicomDirCheck;
using DicomValidation.Data;

using DDRList;


/// <summary>
///  DDRLIST.EXE という実行可能ファイルを呼び出して、DICOM内にある画像ファイルの一覧(xmlファイル)を生成するクラス
/// </summary>
public class DDRManagerEx
{
    static readonly string CALL_EXE_DIR = "Array";
    static readonly string APP_EXE_NAME = "DDRLIST.EXE";
    static readonly string APP_ARG1 = "DDRFILE=\"{0}\"";
    static readonly string APP_ARG2 = " RESFILE=\"{0}\"";
    
    static readonly string APP_ERRMSG_FILE = "ErrorCode.xml";

    
    private string _ddrFilePath = string.Empty;

	/// <summary>
	/// _ddrFilePath を利用せず初期化されたクラスを構築します
	/// </summary>
	private DDRManagerEx()
	{
	}

	/// <summary>
	/// with contractsが Visual Studioとかちあったので、ダミーでコンストラクタを作りました。
	/// </summary>
	/// <param name="ddrPath"></param>
	public DDRManagerEx(string ddrPath)
	{
		_ddrFilePath = ddrPath;
		if (!File.Exists(ddrPath))
		{
			throw new ApplicationException("DICOMDIR File NotFound (" + ddrPath + ")");
		}

		psi = new ProcessStartInfo();
		psi.WorkingDirectory = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), CALL_EXE_DIR );
		psi.FileName = Path.Combine(psi.WorkingDirectory, APP_EXE_NAME);
		psi.RedirectStandardInput = false;
		psi.RedirectStandardOutput = false;
		psi.UseShellExecute = false;
		psi.CreateNoWindow = true;
		if (!File.Exists(psi.FileName))
		{
			throw new ApplicationException(string.Format("DICOMDIR一覧取得の実行に必要なモジュールが存在しません。[{0}]",psi.FileName));
		}
	}
	
	static DDRList.root errcodeList = null;
	static DDRManagerEx()
	{
		string errmsgXmlFile = Path.Combine(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), CALL_EXE_DIR), APP_ERRMSG_FILE);
		if (!File.Exists(errmsgXmlFile))
		{
			throw new ApplicationException(string.Format("DICOMDIR一覧取得の実行に必要なファイルが存在しません。[{0}]", errmsgXmlFile));
		}

		errcodeList = root.Load( errmsgXmlFile );
	}

    public static void Init()
    {
    }

 
    private ProcessStartInfo psi;
	
	public List<Patient> GetImageFileList()
	{
		string tempXmlPath = Path.GetTempFileName() + ".xml";	


		DicomDirList list = null;
		try
		{
			execute( tempXmlPath );
			list = DicomDirList.Load(tempXmlPath);

		}
		finally
		{
			try
			{
				File.Delete(tempXmlPath);
			}
			catch
			{
			}
			try
			{
				File.Delete( Path.Combine(Path.GetDirectoryName(tempXmlPath), Path.GetFileNameWithoutExtension(tempXmlPath)) );
			}
			catch
			{
			}
		}


		List<Patient> retList = new List<Patient>();
		Patient patient = new Patient();
		Study study = new Study();
		Series series = new Series();

		bool isAdd = false;

		foreach (DicomDirListItem item in list.Items ?? new DicomDirListItem[0])
		{
			isAdd = false;

			string modality = item.Modality.TrimEnd();
			if (modality == "PR" || modality == "KO" || modality == "SR")
			{
				continue;
			}

			// 前の患者と異なるのであれば、現在の患者データを変更する余地を残してすべての情報を置きなおす
			if (patient.id == null || !patient.id.Equals(item.PatientID.TrimEnd()))
			{
				patient = new Patient();
				patient.id = item.PatientID.TrimEnd();
				patient.name = item.PatientsName.TrimEnd().Replace("^", "").Replace("=", " ");
				retList.Add(patient);
				isAdd = true;
			}

			// 前のStudyデータと異なるのであれば、現在のStudyデータを変更する余地を残してすべての情報を置きなおす
			if (!isAdd && study.instanceUID.Equals(item.StudyInstanceUID.TrimEnd('\0')))
			{
			}
			else
			{
				study = new Study(item.StudyID.TrimEnd(), item.StudyInstanceUID.TrimEnd('\0'), item.StudyDate.TrimEnd(), item.StudyTime.TrimEnd());
				patient.study.Add(study);
				isAdd = true;
			}

			// 前のSeriesデータと異なるのであれば、現在のSeriesデータを変更する余地を残してすべての情報を置きなおす
			if (!isAdd && series.instanceUID.Equals(item.SeriesInstanceUID.TrimEnd('\0')))
			{
			}
			else
			{
				series = new Series();
				series.number = item.SeriesNumber.TrimEnd();
				series.instanceUID = item.SeriesInstanceUID.TrimEnd('\0');
				series.modality = item.Modality.TrimEnd();
				study.series.Add(series);
				isAdd = true;
			}

			// なんとなくとは欠けなく生成する
			Image image = new Image();
			image.instanceUID = item.SOPInstanceUID.TrimEnd('\0');
			image.filePath = item.FileID.TrimEnd();
			series.image.Add(image);
			
		}

		return retList;
	}

	/// <summary>
	/// DDRLIST.EXE に与えられているDICOMDIRから、画像の一覧情報を resultXmlFilePath に指定されたパスに生成します
	/// </summary>
	/// <param name="resultXmlFilePath"></param>
	private void execute(string resultXmlFilePath)
	{
		try
		{
			
			StringBuilder fileSpec = new StringBuilder();
			fileSpec.Append(string.Format(APP_ARG1, _ddrFilePath));
			fileSpec.Append(string.Format(APP_ARG2, resultXmlFilePath));
			psi.Arguments = fileSpec.ToString();
			Process p = Process.Start(psi);
			p.WaitForExit();
			int exitCode = p.ExitCode;
			p.Close();
			p.Dispose();

			if (exitCode != 0)
			{
				// エラー情報をDDRLIST.ERROR情報から見つける
				DDRList.rootErrorCode error = getErrorInfo(exitCode);
				if (error == null)
				{
					throw new ApplicationException("（予期しないまたは定義されていないエラー）");
				}
				if (error.type == "fatal")
				{
					// 致命的な不整合が生じているのであれば、処理を実行しない
					throw new ApplicationException(error.message);
				}

				return;
			}
			return;

		}
		catch (Exception)
		{
			throw;
		}
	}

	private DDRList.rootErrorCode getErrorInfo(int errorCode)
	{
		string ecode = errorCode.ToString("0000");
		foreach (DDRList.rootErrorCode err in errcodeList.Items)
		{
			if( err.code == ecode )
			{
				return err;
			}
		}
		return null;
	}
}

// DDRLIST.EXE が呼び出して出力する受け渡し用のファイルに定義されたタグのクラスです
namespace DDRList
{
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public partial class root : XmlLoadSaveObject<root>
	{
		
		private rootErrorCode[] itemsField;
		
		[System.Xml.Serialization.XmlElementAttribute("errorCode", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
		public rootErrorCode[] Items
		{
			get
			{
				return this.itemsField;
			}
			set
			{
				this.itemsField = value;
			}
		}
	}
}


namespace DDRList
{
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public partial class rootErrorCode
	{
		private string typeField;
		
		private string codeField;
		
		private string messageField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
		public string type
		{
			get
			{
				return this.typeField;
			}
			set
			{
				this.typeField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 1)]
		public string code
		{
			get
			{
				return this.codeField;
			}
			set
			{
				this.codeField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 2)]
		public string message
		{
			get
			{
				return this.messageField;
			}
			set
			{
				this.messageField = value;
			}
		}
	}
}
