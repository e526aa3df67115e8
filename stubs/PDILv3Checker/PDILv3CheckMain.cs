// Stand-in for PDILv3Checker.dll, the Level 3 (DICOM instance) check library that is not part of
// this source. Only the members PDILv3CheckManager uses; each instance check is handed on to
// dciodvfy from Debian's dicom3tools.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace DORSAREN.PDILv3Checker
{
    public enum PDILv3CallbackState
    {
        Start,
        Result,
        End,
        Cancel
    }

    public delegate void PDILv3CheckCallback(PDILv3CheckCallbackArg arg);

    public class PDILv3CheckOrderInfo
    {
        public string TargetDicomFilePath;
        public string ResultXmlFilePath;
        public string ResultHtmlFilePath;
        public bool AcceptDefaultValue;
        public string AssigningAuthorityName;
        public string PatientName;
        public string StudyDate;
        public string Modality;
        public string SeriesNo;
        public string FileID;
    }

    public class PDILv3CheckResult
    {
        /// <summary>"パス" or "エラー".</summary>
        public string Result;
        public string Message;
    }

    public class PDILv3CheckCallbackArg
    {
        public PDILv3CallbackState State;
        public int TotalCheckCount;
        /// <summary>1-based number of the order this argument reports.</summary>
        public int CurrentCheckCount;
        public PDILv3CheckOrderInfo Order;
        public PDILv3CheckResult Result;
        /// <summary>Set by the callback to stop the run.</summary>
        public bool IsCancel;
    }

    public class PDILv3CheckMain
    {
        /// <summary>
        /// Checks each order in turn: Start once, a Result for each order, then End after the last,
        /// or Cancel as soon as a callback has set IsCancel. With isAsync the work runs on a worker
        /// thread. syncObject, when given, receives the callbacks through Invoke.
        /// </summary>
        public void Run(PDILv3CheckOrderInfo[] orders, PDILv3CheckCallback callback, ISynchronizeInvoke syncObject, bool isAsync)
        {
            ThreadStart work = delegate { RunOrders(orders, callback, syncObject); };
            if (isAsync)
            {
                Thread thread = new Thread(work);
                thread.IsBackground = true;
                thread.Start();
            }
            else
            {
                work();
            }
        }

        private static void RunOrders(PDILv3CheckOrderInfo[] orders, PDILv3CheckCallback callback, ISynchronizeInvoke syncObject)
        {
            PDILv3CheckCallbackArg arg = new PDILv3CheckCallbackArg();
            arg.TotalCheckCount = orders.Length;
            arg.State = PDILv3CallbackState.Start;
            if (Notify(callback, syncObject, arg))
            {
                for (int i = 0; i < orders.Length; i++)
                {
                    arg.State = PDILv3CallbackState.Result;
                    arg.CurrentCheckCount = i + 1;
                    arg.Order = orders[i];
                    arg.Result = Check(orders[i]);
                    if (!Notify(callback, syncObject, arg))
                    {
                        break;
                    }
                }
            }
            arg.Result = null;
            arg.State = arg.IsCancel ? PDILv3CallbackState.Cancel : PDILv3CallbackState.End;
            Notify(callback, syncObject, arg);
        }

        /// <summary>Returns false when the callback asked to cancel.</summary>
        private static bool Notify(PDILv3CheckCallback callback, ISynchronizeInvoke syncObject, PDILv3CheckCallbackArg arg)
        {
            if (callback != null)
            {
                if (syncObject != null && syncObject.InvokeRequired)
                {
                    syncObject.Invoke(callback, new object[] { arg });
                }
                else
                {
                    callback(arg);
                }
            }
            return !arg.IsCancel;
        }

        /// <summary>
        /// Verifies one instance against its IOD with dciodvfy and writes the order's XML and XHTML
        /// results.
        /// </summary>
        private static PDILv3CheckResult Check(PDILv3CheckOrderInfo order)
        {
            string[] messages;
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo("dciodvfy", "\"" + order.TargetDicomFilePath + "\"");
                psi.UseShellExecute = false;
                psi.RedirectStandardOutput = true;
                psi.RedirectStandardError = true;
                using (Process proc = Process.Start(psi))
                {
                    System.Threading.Tasks.Task<string> stdout = proc.StandardOutput.ReadToEndAsync();
                    string output = proc.StandardError.ReadToEnd() + stdout.Result;
                    proc.WaitForExit();
                    messages = output.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                }
            }
            catch (Exception e)
            {
                messages = new string[] { "Error - " + e.Message };
            }

            PDILv3CheckResult result = new PDILv3CheckResult();
            result.Result = "パス";
            result.Message = string.Empty;
            foreach (string message in messages)
            {
                if (message.StartsWith("Error"))
                {
                    result.Result = "エラー";
                    result.Message = message;
                    break;
                }
            }
            WriteXml(order, result, messages);
            WriteHtml(order, result, messages);
            return result;
        }

        private static void WriteXml(PDILv3CheckOrderInfo order, PDILv3CheckResult result, string[] messages)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter w = XmlWriter.Create(order.ResultXmlFilePath, settings))
            {
                w.WriteStartElement("PDILv3CheckResult");
                w.WriteElementString("TargetDicomFilePath", order.TargetDicomFilePath);
                w.WriteElementString("AssigningAuthorityName", order.AssigningAuthorityName);
                w.WriteElementString("PatientName", order.PatientName);
                w.WriteElementString("StudyDate", order.StudyDate);
                w.WriteElementString("Modality", order.Modality);
                w.WriteElementString("SeriesNo", order.SeriesNo);
                w.WriteElementString("FileID", order.FileID);
                w.WriteElementString("Result", result.Result);
                w.WriteStartElement("Messages");
                foreach (string message in messages)
                {
                    w.WriteElementString("Message", message);
                }
                w.WriteEndElement();
                w.WriteEndElement();
            }
        }

        private static void WriteHtml(PDILv3CheckOrderInfo order, PDILv3CheckResult result, string[] messages)
        {
            StringBuilder html = new StringBuilder();
            html.Append("<html><head><meta charset=\"utf-8\" /><title>DICOM Instance Check</title></head><body><div class=\"page\"><table border=\"1\">");
            AppendRow(html, "AssigningAuthorityName", order.AssigningAuthorityName);
            AppendRow(html, "PatientName", order.PatientName);
            AppendRow(html, "StudyDate", order.StudyDate);
            AppendRow(html, "Modality", order.Modality);
            AppendRow(html, "SeriesNo", order.SeriesNo);
            AppendRow(html, "FileID", order.FileID);
            AppendRow(html, "Result", result.Result);
            foreach (string message in messages)
            {
                AppendRow(html, "Message", message);
            }
            html.Append("</table></div></body></html>");
            File.WriteAllText(order.ResultHtmlFilePath, html.ToString(), new UTF8Encoding(false));
        }

        private static void AppendRow(StringBuilder html, string name, string value)
        {
            html.AppendFormat("<tr><th>{0}</th><td>{1}</td></tr>", name, SecurityElement.Escape(value ?? string.Empty));
        }
    }
}
