/*
 * Drives the preview path of a grid row and two helpers it uses. The first test places an
 * in-memory IStorageReader into ViewModelManager's private reader map, adds its files to the main
 * window's Search grid as search hits, and clicks each row's Preview cell; ModalAnswerer inspects
 * the Preview dialog that opens and closes it. A log4net MemoryAppender captures the log, which is
 * how the mbox case, opening no dialog, is checked. The second test swaps the WebBrowser's host
 * for a RealProxy recorder to capture the HTML that ShowPreview writes. The third feeds sample
 * contents to IsMBOXFile.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using System.Windows.Forms;
using GalneVan.Widgets.SysMessagingPreviewList.TabControls;
using TORTEZA.FileSystemItems;
using TORTEZA.FileSystemUIComponent;
using TORTEZA.Storage;
using TORTEZA.SysMessagingItems;
using Tests.Support;
using Xunit;

namespace Tests.Preview
{
    /// <summary>
    /// The Preview link of a grid row: the Search grid of the main window, filled as a search fills it
    /// with the files of a reader registered in ViewModelManager's reader map.
    /// </summary>
    public class PreviewTests
    {
        /// <summary>
        /// Keys the reader in the manager's map and is set as the ReaderID of every FileID that Add
        /// builds, so the window can find MemoryReader again from a grid row.
        /// </summary>
        private const string READER_ID = "PreviewTestsReader";
        /// <summary>
        /// Content of the mail's attachment; the test compares the saved attachment with this
        /// array.
        /// </summary>
        private static readonly byte[] ATTACHMENT = { 0, 1, 2, 250, 251, 252 };
        /// <summary>
        /// A multipart/mixed message holding a plain and HTML alternative plus one base64
        /// attachment encoded from ATTACHMENT, so each mail tab gets content.
        /// </summary>
        private static readonly string EML =
            "From: Alice <alice@example.org>\r\nTo: Bob <bob@example.net>\r\nSubject: Quarterly numbers\r\n" +
            "Date: Mon, 01 Jan 2024 10:00:00 +0000\r\nMIME-Version: 1.0\r\nContent-Type: multipart/mixed; boundary=\"MIX\"\r\n\r\n" +
            "--MIX\r\nContent-Type: multipart/alternative; boundary=\"ALT\"\r\n\r\n" +
            "--ALT\r\nContent-Type: text/plain; charset=utf-8\r\n\r\nPlain body line\r\n" +
            "--ALT\r\nContent-Type: text/html; charset=utf-8\r\n\r\n<p>Html body line</p>\r\n--ALT--\r\n" +
            "--MIX\r\nContent-Type: application/octet-stream; name=\"data.bin\"\r\nContent-Disposition: attachment; filename=\"data.bin\"\r\n" +
            "Content-Transfer-Encoding: base64\r\n\r\n" + Convert.ToBase64String(ATTACHMENT) + "\r\n--MIX--\r\n";

        /// <summary>A storage reader serving files held in memory.</summary>
        private sealed class MemoryReader : IStorageReader
        {
            /// <summary>
            /// Both dictionaries are keyed by file node number: one holds the SysFile metadata, the
            /// other the bytes served by Read.
            /// </summary>
            internal readonly Dictionary<long, SysFile> m_dictFiles = new Dictionary<long, SysFile>();
            internal readonly Dictionary<long, byte[]> m_dictData = new Dictionary<long, byte[]>();

            public string FilePath { get { return "/images/mail.dmg"; } }
            public SysFile FileToPreview { set { } }
            public string ReaderID { get { return READER_ID; } }

            /// <summary>
            /// Builds a SysFile whose sizes are the data length and whose parent folder carries
            /// READER_ID, and stores it with its bytes.
            /// </summary>
            internal SysFile Add(long p_lngNode, string p_strName, byte[] p_arrData)
            {
                SysFile l_objFile = new SysFile { Name = p_strName, ActualSize = p_arrData.Length, SizeOnDisk = p_arrData.Length, FileID = new FileID { FileNodeNumber = p_lngNode, ParentFolderID = new FolderID { ReaderID = READER_ID } } };
                m_dictFiles[p_lngNode] = l_objFile;
                m_dictData[p_lngNode] = p_arrData;
                return l_objFile;
            }

            public SysFile[] GetFiles(FileID[] p_objFileIDs) { return p_objFileIDs.Select(f => m_dictFiles[f.FileNodeNumber]).ToArray(); }
            /// <summary>
            /// Returns the slice at the offset, shorter near the end of the data and empty past it;
            /// the offset is cast to int, so only data under 2 GB is served.
            /// </summary>
            public int Read(FileID p_objFileID, out byte[] p_btBuffer, long p_lngOffset, int p_intSize)
            {
                p_btBuffer = m_dictData[p_objFileID.FileNodeNumber].Skip((int)p_lngOffset).Take(p_intSize).ToArray();
                return p_btBuffer.Length;
            }
            /// <summary>
            /// The remaining members do nothing and the events drop their handlers, because these
            /// tests never scan or search.
            /// </summary>
            public bool GetFolderFiles(FolderID p_objFolderID) { return true; }
            public PartitionInfo[] GetPartitions() { return new PartitionInfo[0]; }
            public void GetRootDirectoryFiles() { }
            public bool Scan(FSReaderScanParams p_objScanParams) { return true; }
            public void Search(SearchReaderParams p_objSearchParams) { }
            public void StopScan() { }
            public event FileFound eFileFound { add { } remove { } }
            public event FolderFound eFolderFound { add { } remove { } }
            public event UpdateProgress eUpdatePercent { add { } remove { } }
        }

        /// <summary>
        /// Stands in for the engine of a WebBrowser and keeps the pages handed to it: Mono's WebBrowser writes
        /// DocumentText through WebHost.Document.DocumentElement.OuterHTML.
        /// </summary>
        private sealed class WebHostRecorder : RealProxy
        {
            private readonly List<string> m_lstHtml;

            internal WebHostRecorder(Type p_objType, List<string> p_lstHtml) : base(p_objType) { m_lstHtml = p_lstHtml; }

            /// <summary>
            /// Handles every call made through the proxy: a set_OuterHTML argument is recorded, an
            /// interface result is another recorder over the same list so chains like
            /// Document.DocumentElement.OuterHTML keep working, a value type gets its default value
            /// and anything else, including void, gets null.
            /// </summary>
            public override IMessage Invoke(IMessage p_objMessage)
            {
                IMethodCallMessage l_objCall = (IMethodCallMessage)p_objMessage;
                Type l_objType = ((MethodInfo)l_objCall.MethodBase).ReturnType;
                if (l_objCall.MethodName == "set_OuterHTML")
                    m_lstHtml.Add((string)l_objCall.Args[0]);
                object l_objValue = l_objType.IsInterface ? new WebHostRecorder(l_objType, m_lstHtml).GetTransparentProxy()
                    : l_objType.IsValueType && l_objType != typeof(void) ? Activator.CreateInstance(l_objType) : null;
                return new ReturnMessage(l_objValue, null, 0, l_objCall.LogicalCallContext, l_objCall);
            }
        }

        /// <summary>
        /// Encodes a blank bitmap of the given size as PNG; the size is what the picture box checks
        /// compare.
        /// </summary>
        private static byte[] Png(int p_intWidth, int p_intHeight)
        {
            using (Bitmap l_objBitmap = new Bitmap(p_intWidth, p_intHeight))
            using (MemoryStream l_objStream = new MemoryStream())
            {
                l_objBitmap.Save(l_objStream, System.Drawing.Imaging.ImageFormat.Png);
                return l_objStream.ToArray();
            }
        }

        /// <summary>
        /// Returns the first control of type T found under the parent, matching the name if one is
        /// given, or null when none matches.
        /// </summary>
        private static T Find<T>(Control p_objParent, string p_strName = null) where T : Control
        {
            return ModalAnswerer.AllControls(p_objParent).OfType<T>().FirstOrDefault(c => p_strName == null || c.Name == p_strName);
        }

        [Fact]
        public void PreviewLinkShowsImageMailNoPreviewOrStartsTheMboxViewer()
        {
            MemoryReader l_objReader = new MemoryReader();
            // The reader map is a private field, so it is reached by reflection on the shared
            // manager instance.
            Dictionary<string, IStorageReader> l_dictReaders = (Dictionary<string, IStorageReader>)typeof(ViewModelManager)
                .GetField("m_dictReaderIDToReaderObjMap", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ViewModelManager.GetManagerInstance());
            l_dictReaders[READER_ID] = l_objReader;
            // The appender is added to the "DMGViewer" logger of the window assembly's repository,
            // and Configured is set so that the hierarchy passes events to it.
            log4net.Appender.MemoryAppender l_objLog = new log4net.Appender.MemoryAppender();
            log4net.Repository.Hierarchy.Hierarchy l_objHierarchy = (log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository(typeof(FileSystemUIComponent).Assembly);
            ((log4net.Repository.Hierarchy.Logger)l_objHierarchy.GetLogger("DMGViewer")).AddAppender(l_objLog);
            l_objHierarchy.Configured = true;
            try
            {
                // An answerer clicking "OK" stays active for the whole block, around the window
                // and every preview click.
                using (ModalAnswerer.Click("OK"))
                using (FileSystemUIComponent l_objWindow = new FileSystemUIComponent())
                {
                    // Showing the window and pumping messages creates its controls; the navigation
                    // button whose Tag is the "exNavigationPanelSearch" control then switches to
                    // the Search page before the window is hidden.
                    l_objWindow.Show();
                    Application.DoEvents();
                    ModalAnswerer.AllControls(l_objWindow).OfType<Button>().First(b => b.Tag is Control && ((Control)b.Tag).Name == "exNavigationPanelSearch").PerformClick();
                    l_objWindow.Hide();
                    string strMbox = "From alice@example.org Mon Jan  1 10:00:00 2024\nSubject: one\n\nbody\n";
                    // Four files cover each preview branch: a PNG image, an .eml mail,
                    // unrecognised binary data and an mbox text.
                    foreach (SysFile l_objFile in new[] { l_objReader.Add(1, "photo.png", Png(7, 5)), l_objReader.Add(2, "report.eml", Encoding.ASCII.GetBytes(EML)),
                        l_objReader.Add(3, "archive.bin", new byte[64]), l_objReader.Add(4, "inbox", Encoding.ASCII.GetBytes(strMbox)) })
                        l_objWindow.AddFileInfo(l_objFile, READER_ID);
                    // UpdateDataGrid moves the added hits into the grid so that rows can be found
                    // by their Name cell.
                    SearchUsrCntrl l_objSearch = Find<SearchUsrCntrl>(l_objWindow);
                    l_objSearch.UpdateDataGrid();
                    DataGridView l_objGrid = Find<DataGridView>(l_objSearch);
                    // Previews is the folder beside the window assembly that previewed files and
                    // attachments are written to.
                    string strPreviews = Path.Combine(Path.GetDirectoryName(typeof(FileSystemUIComponent).Assembly.Location), "Previews");

                    // a click on the Preview link (column 8) of the row of the given name; the Preview dialog is handed to p_objAnswer
                    Func<string, Func<Form, bool>, List<string>> ClickPreview = (p_strName, p_objAnswer) =>
                    {
                        // The answerer acts only on Preview forms, runs the given check and then
                        // closes the form; OnCellClick is protected, so it is called by
                        // reflection. Seen lists the forms handled: one entry means a Preview
                        // opened, none means it did not.
                        int l_intRow = l_objGrid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["Name"].Value == p_strName).Index;
                        using (ModalAnswerer l_objAnswerer = new ModalAnswerer(f => f is TORTEZA.FileSystemUIComponent.Preview && p_objAnswer(f) && Close(f)))
                        {
                            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(l_objGrid, new object[] { new DataGridViewCellEventArgs(8, l_intRow) });
                            return l_objAnswerer.Seen;
                        }
                    };

                    // an image opens in the picture box
                    Size l_objShown = Size.Empty;
                    // A 7 by 5 image must be shown visible in picbxImage at its own size.
                    Assert.Single(ClickPreview("photo.png", f => { PictureBox l_objBox = Find<PictureBox>(f, "picbxImage"); l_objShown = l_objBox.Visible && l_objBox.Image != null ? l_objBox.Image.Size : Size.Empty; return true; }));
                    Assert.Equal(new Size(7, 5), l_objShown);

                    // an .eml fills the mail tabs; its attachment comes back through OnRequestItem
                    Dictionary<string, string> l_dictViews = new Dictionary<string, string>();
                    byte[] l_arrSaved = null;
                    string strSaved = null;
                    // Everything is read while the dialog is open, since closing it disposes the
                    // views.
                    Assert.Single(ClickPreview("report.eml", f =>
                    {
                        SysMailPreviewTabControl l_objMail = Find<SysMailPreviewTabControl>(f);
                        foreach (string strName in new[] { "txtNormalMail", "txtMessageHeader", "txtHex" })
                            l_dictViews[strName] = Find<TextBox>(l_objMail, strName).Text;
                        l_dictViews["pages"] = string.Join("|", Find<TabControl>(l_objMail).TabPages.Cast<TabPage>().Select(p => p.Text));
                        ListView l_objAttachments = Find<ListView>(l_objMail, "lvAttachments");
                        l_dictViews["attachments"] = string.Join("|", l_objAttachments.Items.Cast<ListViewItem>().Select(i => i.Text));
                        // Saves the first attachment by the AttachmentID in its item's Tag and
                        // reads the written file back, or keeps null when no path is returned.
                        strSaved = l_objMail.SaveAttachment((AttachmentID)l_objAttachments.Items[0].Tag);
                        l_arrSaved = strSaved == null ? null : File.ReadAllBytes(strSaved);
                        WebBrowser l_objHtml = Find<WebBrowser>(l_objMail, "wbHTML");
                        l_dictViews["html"] = l_objHtml.ScriptErrorsSuppressed + "|" + l_objHtml.AllowNavigation;
                        // the next mail shown releases the views of this one
                        TabPage l_objFirstPage = Find<TabControl>(l_objMail).TabPages[0];
                        ((TORTEZA.FileSystemUIComponent.Preview)f).ShowMail(new Mail { Subject = "Next mail" });
                        // After the next mail is shown, the first page of the earlier mail must be
                        // disposed and the mail text must show the new subject.
                        l_dictViews["released"] = l_objFirstPage.IsDisposed + "|" + Find<TextBox>(l_objMail, "txtNormalMail").Text.Contains("Next mail");
                        return true;
                    }));
                    // The eight tabs must appear in exactly this order.
                    Assert.Equal("Mail|Message Header|HTML|RTF|Hex|Mail Properties|Attachments|Attachment Properties", l_dictViews["pages"]);
                    Assert.Contains("Subject: Quarterly numbers", l_dictViews["txtNormalMail"]);
                    Assert.Contains("Plain body line", l_dictViews["txtNormalMail"]);
                    Assert.Contains("To: Bob <bob@example.net>", l_dictViews["txtMessageHeader"]);
                    // The header view holds the headers only, not the body.
                    Assert.DoesNotContain("Plain body line", l_dictViews["txtMessageHeader"]);
                    // The hex view starts with an eight-digit offset followed by the first bytes
                    // of the message.
                    Assert.StartsWith("00000000  46 72 6F 6D 3A 20", l_dictViews["txtHex"]);
                    Assert.Equal("data.bin", l_dictViews["attachments"]);
                    Assert.Equal(ATTACHMENT, l_arrSaved);
                    // The attachment is saved into the Previews folder.
                    Assert.Equal(strPreviews, Path.GetDirectoryName(strSaved));
                    // Scripts errors are suppressed and navigation is turned off in the HTML view.
                    Assert.Equal("True|False", l_dictViews["html"]);
                    Assert.Equal("True|True", l_dictViews["released"]);

                    // a file without preview support gets the no-preview image
                    Size l_objNoPreview = Image.FromFile(Path.Combine(Path.GetDirectoryName(typeof(FileSystemUIComponent).Assembly.Location), "Images", "NoPreviewAvailable.gif")).Size;
                    // Reset so that the image size left from the first click cannot satisfy this
                    // check.
                    l_objShown = Size.Empty;
                    Assert.Single(ClickPreview("archive.bin", f => { PictureBox l_objBox = Find<PictureBox>(f, "picbxImage"); l_objShown = l_objBox.Visible && l_objBox.Image != null ? l_objBox.Image.Size : Size.Empty; return true; }));
                    Assert.Equal(l_objNoPreview, l_objShown);

                    // an mbox file starts the (absent) viewer with ObjectConverter's argument line, and no Preview opens
                    l_objLog.Clear();
                    // An mbox file opens no Preview; the log must name the viewer executable and
                    // pass the quoted extracted path in Previews followed by the quoted file name.
                    Assert.Empty(ClickPreview("inbox", f => true));
                    string strLog = string.Join("\n", l_objLog.GetEvents().Select(e => e.RenderedMessage));
                    Assert.Contains("MBOXViewer.exe", strLog);
                    Assert.Contains("\"" + Path.Combine(strPreviews, "inbox") + "\" \"inbox\"", strLog);
                }
            }
            finally
            {
                // The manager is a shared singleton, so the reader and appender are removed even
                // on failure to keep them out of other tests.
                l_dictReaders.Remove(READER_ID);
                ((log4net.Repository.Hierarchy.Logger)l_objHierarchy.GetLogger("DMGViewer")).RemoveAppender(l_objLog);
            }
        }

        /// <summary>
        /// Returns true so it can be chained with &amp;&amp; inside an answerer's predicate.
        /// </summary>
        internal static bool Close(Form p_objForm)
        {
            p_objForm.Close();
            return true;
        }

        [Fact]
        public void ShowPreviewHandsTextToTheBrowserAsTextAndHidesAnEarlierImage()
        {
            // A folder with a fresh GUID keeps parallel or repeated runs apart; the finally block
            // deletes it.
            string strFolder = Path.Combine(Path.GetTempPath(), "PreviewTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strFolder);
            try
            {
                string strImage = Path.Combine(strFolder, "photo.png"), strText = Path.Combine(strFolder, "notes.txt");
                File.WriteAllBytes(strImage, Png(7, 5));
                File.WriteAllText(strText, "Total <b>42</b> & rising\nsecond line");
                List<string> l_lstHtml = new List<string>();
                using (TORTEZA.FileSystemUIComponent.Preview l_objPreview = new TORTEZA.FileSystemUIComponent.Preview())
                {
                    l_objPreview.Show();
                    WebBrowser l_objBrowser = Find<WebBrowser>(l_objPreview);
                    FieldInfo l_objHost = typeof(WebBrowserBase).GetField("webHost", BindingFlags.NonPublic | BindingFlags.Instance);
                    // Replaces the private webHost of WebBrowserBase with a recorder proxy of the
                    // field's own type, so pages written to the browser end up in l_lstHtml.
                    l_objHost.SetValue(l_objBrowser, new WebHostRecorder(l_objHost.FieldType, l_lstHtml).GetTransparentProxy());
                    // The image is shown first so that the text preview must hide the picture box
                    // again.
                    l_objPreview.ShowPreview(strImage);
                    l_objPreview.ShowPreview(strText);
                    Assert.False(Find<PictureBox>(l_objPreview, "picbxImage").Visible);
                    Assert.True(l_objBrowser.Visible);
                    l_objPreview.Close();
                }
                // Only the text preview writes a page; its markup characters must be HTML-escaped
                // while the newline is kept.
                string strHtml = Assert.Single(l_lstHtml);
                Assert.DoesNotContain("<b>", strHtml);
                Assert.Contains("Total &lt;b&gt;42&lt;/b&gt; &amp; rising\nsecond line", strHtml);
            }
            finally
            {
                Directory.Delete(strFolder, true);
            }
        }

        [Fact]
        public void IsMBOXFileTellsMboxAndEmlxFromOtherContent()
        {
            string strFolder = Path.Combine(Path.GetTempPath(), "PreviewTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strFolder);
            try
            {
                // Writes each sample to a new file in the test folder and asks the manager whether
                // it is an mbox file.
                Func<string, bool> IsMbox = p_strContent =>
                {
                    string strPath = Path.Combine(strFolder, Guid.NewGuid().ToString("N"));
                    File.WriteAllText(strPath, p_strContent);
                    return ViewModelManager.GetManagerInstance().IsMBOXFile(strPath);
                };
                // An mbox "From " separator line, or a leading number line followed by a mail
                // header, counts as mailbox content.
                Assert.True(IsMbox("From alice@example.org Mon Jan  1 10:00:00 2024\nSubject: one\n"));
                Assert.True(IsMbox("812\nFrom: alice@example.org\nSubject: one\n"));
                Assert.True(IsMbox("1234\nReturn-Path: <alice@example.org>\n"));
                // A header without a separator or number line, or non-mail data, does not.
                Assert.False(IsMbox("Subject: not a mailbox at all\n"));
                Assert.False(IsMbox("%PDF-1.4 binary document data"));
            }
            finally
            {
                Directory.Delete(strFolder, true);
            }
        }
    }
}
