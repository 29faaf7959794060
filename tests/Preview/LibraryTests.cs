/*
 * Tests two library pieces of the mail preview: the relay hops read from Received headers, and
 * Folder equality and copying. The Hops helper turns header text into hop strings by calling
 * EmailHopViewPresenter.GetIP and passing its list and destination to GetData. Each hop becomes
 * "source>destination@time", so a whole route can be compared as one string array. The Folder test
 * checks that Equals looks only at the folder ID and that Clone copies each field into a blank
 * Folder.
 */
using System.Collections;
using System.Linq;
using GalneVan.Widgets.SysMessagingPreviewList.TabPages.Presenter;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace Tests.Preview
{
    /// <summary>
    /// The library parts of the mail preview: the hops of EmailHopViewPresenter (006) and Folder (005).
    /// </summary>
    public class LibraryTests
    {
        /// <summary>
        /// Flattens each EmailHopDetails to "source&gt;destination@time"; a null hop list from
        /// GetData becomes an empty array so that Assert.Empty can check headers without hops.
        /// </summary>
        private static string[] Hops(string p_strHeaders)
        {
            EmailHopViewPresenter l_objPresenter = new EmailHopViewPresenter();
            string strDestination;
            ArrayList l_lstIP = l_objPresenter.GetIP(p_strHeaders, out strDestination);
            ArrayList l_lstHops;
            l_objPresenter.GetData(l_lstIP, strDestination, out l_lstHops);
            return l_lstHops == null ? new string[0] : l_lstHops.Cast<EmailHopViewPresenter.EmailHopDetails>().Select(h => h.SourceIP + ">" + h.DestinationIP + "@" + h.Time).ToArray();
        }

        [Fact]
        public void GetIPAndGetDataGiveTheHopsOfTheReceivedHeadersInOrder()
        {
            // The Received headers are listed newest first but the hops are expected oldest first,
            // and the times are expected upper-cased; the second header is folded with CRLF and a
            // tab and must still be read as one header.
            Assert.Equal(new[] { "198.51.100.7>192.0.2.10@MON, 01 JAN 2024 10:00:02 +0000", "192.0.2.10>203.0.113.20@MON, 01 JAN 2024 10:00:03 +0000" }, Hops(
                "Received: from relay.example.net (relay.example.net [203.0.113.20]) by mx.example.com with ESMTP; Mon, 01 Jan 2024 10:00:03 +0000\r\n" +
                "Received: from mail.example.org (mail.example.org [192.0.2.10])\r\n\tby relay.example.net with SMTP; Mon, 01 Jan 2024 10:00:02 +0000\r\n" +
                "Received: from client (client [198.51.100.7]) by mail.example.org with SMTP; Mon, 01 Jan 2024 10:00:01 +0000\r\n" +
                "X-Originating-IP: [198.51.100.7]\r\nSubject: hops\r\n"));
            // With one Received header, the destination is the upper-cased host named after "by",
            // not an address.
            string[] l_arrOneHop = Hops("Received: from mail.example.org (mail.example.org [192.0.2.10]) by mx.hobby.example.com with SMTP; Mon, 01 Jan 2024 10:00:01 +0000\r\nSubject: one hop\r\n");
            Assert.Equal(new[] { "192.0.2.10>MX.HOBBY.EXAMPLE.COM@MON, 01 JAN 2024 10:00:01 +0000" }, l_arrOneHop);
            // Headers without any Received line give no hops.
            Assert.Empty(Hops("From: alice@example.org\r\nSubject: no hop\r\n"));
        }

        [Fact]
        public void FolderEqualsByItsIdAndCloneCopiesIt()
        {
            FolderID l_objID = new FolderID { FolderNodeNumber = 7, ReaderID = "R" };
            Folder l_objFolder = new Folder(l_objID, "box", "1", "Inbox", true) { m_folderPath = "/box/Inbox", m_FolderType = FolderType.Mail };
            // Mailbox, parent and name differ from the first folder, yet the two are equal because
            // they share the FolderID.
            Assert.True(l_objFolder.Equals(new Folder(l_objID, "other", "2", "Other")));
            // A different FolderNodeNumber makes the folders unequal, and a plain string is never
            // equal to a Folder.
            Assert.False(l_objFolder.Equals(new Folder(new FolderID { FolderNodeNumber = 8 }, "box", "1", "Inbox")));
            Assert.False(l_objFolder.Equals("Inbox"));
            Folder l_objCopy = new Folder();
            // Clone into a blank Folder returns true, and the copy then holds each of the seven
            // fields checked below and equals its source.
            Assert.True(l_objCopy.Clone(l_objFolder));
            Assert.Equal(new object[] { "box", "Inbox", "1", "/box/Inbox", l_objID, FolderType.Mail, true },
                new object[] { l_objCopy.m_strMailboxName, l_objCopy.m_strFolderName, l_objCopy.m_parentFolderID, l_objCopy.m_folderPath, l_objCopy.m_objFolderID, l_objCopy.m_FolderType, l_objCopy.m_isSystemFolder });
            Assert.True(l_objCopy.Equals(l_objFolder));
        }
    }
}
