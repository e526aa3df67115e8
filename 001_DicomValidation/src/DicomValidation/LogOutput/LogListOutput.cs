/*
 * Shows validation log lines in a WinForms ListBox and colours them: error lines red, warning
 * lines blue, all others black. Each write appends its text to msgLineList and sends the ListBox
 * update to the form's thread with Invoke, so the writers may be called from a worker thread.
 * errLineList and warningLineList hold indices taken from msgLineList.Count just before the
 * append. These match ListBox positions only while both grow together, which is why Init clears
 * all of them at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using DicomValidation.Data;

namespace DicomValidation.LogOutput
{
    class LogListOutput : LogOutputIF
    {
        private delegate void DelegateOutput(string massage);
        
        private ListBox listbox;
        private Form form;
        private string message;
        private List<string> msgLineList = new List<string>();
        private List<int> errLineList = new List<int>();
        private List<int> warningLineList = new List<int>();

        public LogListOutput(ListBox listbox, Form form)
        {
            this.listbox = listbox;
            // DrawItem is raised only when the ListBox uses an owner-draw DrawMode; otherwise
            // items are drawn normally and no colours appear.
            this.listbox.DrawItem += delegate(Object sender, DrawItemEventArgs e)
            {
                DrawItem(sender, e);
            };

            this.form = form;
        }

        public void Init() {
            listbox.Items.Clear();
            msgLineList.Clear();
            errLineList.Clear();
            warningLineList.Clear();
        }

        public void output(int index, string massage)
        {
            // Indents five spaces per level, so index 2 gives ten leading spaces.
            this.message = "".PadLeft(index * 5, char.Parse(" ")) + massage;
            msgLineList.Add(this.message);

            form.Invoke(new DelegateOutput(add), new object[] { message });
        }

        public void error(ErrorInfo massage)
        {
            this.message = massage.MassageTAB + "⇒ " + massage.getMessage();
            errLineList.Add(msgLineList.Count);
            msgLineList.Add(this.message);

            form.Invoke(new DelegateOutput(add), new object[] { message });

            // Each parameter goes on its own line, indented by ParmaterTAB. It is also recorded as
            // an error line, so it is drawn red like the message above it.
            for (int i = 0; i < massage.getParam().Length; i++)
            {
                this.message = massage.ParmaterTAB + "・ " + massage.getParam()[i];
                errLineList.Add(msgLineList.Count);
                this.msgLineList.Add(this.message);

                form.Invoke(new DelegateOutput(add), new object[] { message });
            }
        }

        public void warning(ErrorInfo massage)
        {
            this.message = massage.MassageTAB + "⇒ " + massage.getMessage();
            warningLineList.Add(msgLineList.Count);
            msgLineList.Add(this.message);

            // https://docs.microsoft.com/ja-jp/dotnet/framework/winforms/controls/how-to-execute-a-method-on-the-thread-that-created-the-control
            form.Invoke(new DelegateOutput(add), new object[] { message });

            for (int i = 0; i < massage.getParam().Length; i++)
            {
                this.message = massage.ParmaterTAB + "・ " + massage.getParam()[i];
                warningLineList.Add(msgLineList.Count);
                this.msgLineList.Add(this.message);

                form.Invoke(new DelegateOutput(add), new object[] { message });
            }
        }

        /// <summary>
        /// リストボックスに追加する
        /// </summary>
        /// <param name="massage"></param>
        private void add(string massage)
        {

            listbox.Items.Add(massage);
            // Selecting the newest item keeps the list scrolled to the latest entry.
            listbox.SelectedIndex = listbox.Items.Count - 1;

        }

        private void DrawItem(Object sender, DrawItemEventArgs e)
        {
            // The index can be -1, for example when the list is empty, and then nothing is drawn.
            if (e.Index >= 0)
            {

                Brush fontColor;
                // The error list is checked first, so an index present in both lists is drawn red.
                if (errLineList.Contains(e.Index))
                {
                    fontColor = new SolidBrush(Color.Red);
                }
                else
                {
                    if (warningLineList.Contains(e.Index))
                    {
                        fontColor = new SolidBrush(Color.Blue);
                    }
                    else
                    {
                        fontColor = new SolidBrush(Color.Black);
                    }
                }

                //指定された文字列と書式設定情報を使用して文字列を描画する
                string item = listbox.Items[e.Index].ToString();
                e.Graphics.DrawString(item, e.Font, fontColor, e.Bounds.X, e.Bounds.Y);

                fontColor.Dispose();

            }
        }
    }
}
