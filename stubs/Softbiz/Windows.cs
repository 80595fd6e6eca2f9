// Replacement for the maker's shared library: the file/folder browser, the saved connection string
// picker and the programme update check.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using Softbiz.Business;

namespace Softbiz.Windows
{
    /// <summary>Shows a file or folder path with a browse button; takes the paths dropped on it that its dragDropper allows.</summary>
    public class CtlFileFolderBrowser : UserControl
    {
        public enum FileFolderBrowserType { File, Folder }

        public OpenFileDialog dlgFileOpen = new OpenFileDialog();
        public FolderBrowserDialog dlgFolderBrowse = new FolderBrowserDialog();
        public FileDragDropper dragDropper = new FileDragDropper();
        public LinkLabel linkValue = new LinkLabel { Dock = DockStyle.Fill };

        public CtlFileFolderBrowser()
        {
            var btnBrowse = new Button { Name = "btnBrowse", Text = "Browse...", Dock = DockStyle.Right, Width = 80 };
            btnBrowse.Click += (s, e) => Browse();
            linkValue.LinkClicked += (s, e) => ProcessHelper.TryOpenFileLocation(linkValue.Text);
            Controls.Add(linkValue);
            Controls.Add(btnBrowse);
            AllowDrop = true;
        }

        public FileFolderBrowserType Type { get; set; }

        public ErrorProvider ErrorProvider { get; set; }

        private void Browse()
        {
            if (Type == FileFolderBrowserType.Folder)
            {
                dlgFolderBrowse.SelectedPath = linkValue.Text;
                if (dlgFolderBrowse.ShowDialog(this) == DialogResult.OK) SetValue(dlgFolderBrowse.SelectedPath);
            }
            else if (dlgFileOpen.ShowDialog(this) == DialogResult.OK)
                SetValue(dlgFileOpen.FileName);
        }

        /// <summary>Shows the path and writes it to the bound property.</summary>
        public void SetValue(string path)
        {
            linkValue.Text = path;
            foreach (Binding binding in linkValue.DataBindings) binding.WriteValue();
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);
            e.Effect = dragDropper.GetAllowedPath(e.Data) != null ? DragDropEffects.Copy : DragDropEffects.None;
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            string path = dragDropper.GetAllowedPath(e.Data);
            if (path != null) SetValue(path);
        }
    }

    /// <summary>A connection string saved as an XML file.</summary>
    public class ConnectionString
    {
        public string Name { get; set; }
        public string InstanceName { get; set; }
        public string DatabaseName { get; set; }
        public bool IntegratedSecurity { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>Lists the connection strings saved in ApplicationData\company\product\ConnectionStrings.</summary>
    public class FormConnectionStringSelect : Form
    {
        private readonly ListBox m_list = new ListBox { Name = "lstConnectionStrings", Dock = DockStyle.Fill };

        public FormConnectionStringSelect(string company, string product)
        {
            Text = "Select Database Connection String";
            StartPosition = FormStartPosition.CenterParent;
            var btnOK = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var pnlBottom = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            pnlBottom.Controls.AddRange(new Control[] { btnOK, btnCancel });
            Controls.Add(m_list);
            Controls.Add(pnlBottom);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            m_list.DoubleClick += (s, e) => btnOK.PerformClick();

            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), company, product, "ConnectionStrings");
            Directory.CreateDirectory(folder);
            var serializer = new XmlSerializer(typeof(ConnectionString));
            foreach (string file in Directory.GetFiles(folder, "*.xml").OrderBy(f => f))
            {
                try
                {
                    using (var stream = File.OpenRead(file))
                        m_list.Items.Add(serializer.Deserialize(stream));
                }
                catch (Exception ex)
                {
                    ex.Dump();
                }
            }
            if (m_list.Items.Count > 0) m_list.SelectedIndex = 0;
        }

        public ConnectionString Selected
        {
            get { return m_list.SelectedItem as ConnectionString; }
        }
    }

    public enum ProgrammeUpdateType
    {
        /// <summary>The version is compared with the assembly version of the programme's file.</summary>
        SelfAssemblyVersion
    }

    /// <summary>The update information: "Version=" and "DownloadUri=" lines.</summary>
    public class ProgrammeUpdateInfo
    {
        public string ProgrammeName { get; set; }
        public Version Version { get; set; }
        public string DownloadUri { get; set; }
    }

    public class ProgrammeUpdateChecker
    {
        /// <summary>Downloads the update information at uri; returns it when it names a newer version, else null.</summary>
        public ProgrammeUpdateInfo CheckForProgrammeUpdates(string programmeName, string programmeLocation, ProgrammeUpdateType type,
            string uri, ICredentials credentials, int timeoutMs)
        {
            var request = (HttpWebRequest)WebRequest.Create(uri);
            request.Timeout = timeoutMs;
            request.Credentials = credentials;
            string text;
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
                text = reader.ReadToEnd();

            var values = text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(l => l.Split(new[] { '=' }, 2)).Where(p => p.Length == 2)
                .ToDictionary(p => p[0].Trim(), p => p[1].Trim(), StringComparer.OrdinalIgnoreCase);
            string version;
            if (!values.TryGetValue("Version", out version))
                throw new InvalidDataException("The update information names no version.");

            var info = new ProgrammeUpdateInfo { ProgrammeName = programmeName, Version = new Version(version) };
            values.TryGetValue("DownloadUri", out version);
            info.DownloadUri = version;
            return info.Version > AssemblyName.GetAssemblyName(programmeLocation).Version ? info : null;
        }
    }

    /// <summary>Says which version is out and downloads it.</summary>
    public class FormNewVersionDownload : Form
    {
        public FormNewVersionDownload(ProgrammeUpdateInfo updateInfo)
        {
            Text = StringsWin.CheckForUpdatesCaption;
            Size = new Size(400, 160);
            StartPosition = FormStartPosition.Manual;
            var lblMessage = new Label
            {
                Name = "lblMessage", Dock = DockStyle.Fill, Padding = new Padding(12),
                Text = string.Format("{0} {1} is available.", updateInfo.ProgrammeName, updateInfo.Version)
            };
            var lblStatus = new Label { Name = "lblStatus", Dock = DockStyle.Bottom, Height = 20 };
            var btnDownload = new Button { Name = "btnDownload", Text = "Download", Dock = DockStyle.Bottom };
            btnDownload.Click += (s, e) =>
            {
                try
                {
                    string fileName = Path.Combine(Path.GetTempPath(), Path.GetFileName(new Uri(updateInfo.DownloadUri).LocalPath));
                    using (var client = new WebClient()) client.DownloadFile(updateInfo.DownloadUri, fileName);
                    lblStatus.Text = "Downloaded to " + fileName;
                    ProcessHelper.TryOpenFileLocation(fileName);
                }
                catch (Exception ex)
                {
                    FormMessage.ShowError(ex);
                }
            };
            Controls.Add(lblMessage);
            Controls.Add(btnDownload);
            Controls.Add(lblStatus);
        }
    }

    public static class StringsWin
    {
        public static string CheckForUpdatesCaption { get { return "Check for updates"; } }
    }
}
