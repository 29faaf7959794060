/*
 * Turns raw email header text into a list of mail hops for display. GetIP first joins
 * tab-continued header lines, then scans every Received/X-Received line. From each it takes the
 * first IPv4 address, or failing that the host name before "with", and reads on to the next known
 * header tag to find a timestamp; it collects the results as "ip__time" strings and reports the
 * first "by" domain it finds. GetData takes that list and that domain and pairs neighbouring
 * entries into source/destination/time records. GetIP must therefore run before GetData, and most
 * failures are logged instead of thrown.
 */
namespace GalneVan.Widgets.SysMessagingPreviewList.TabPages.Presenter
{
    #region using

    using System;
    using System.Collections;
    using System.Text;
    using System.Text.RegularExpressions;

    using GalneVan.Widgets.SysMVPCommon;

    #endregion using

    internal class EmailHopViewPresenter : ViewPresenter
    {
        #region Class Member Declarations

        private const string CLASS_NAME = "EmailHopViewPresenter";

        /// <summary>
        /// Header prefixes are compared in lower case against lines that GetIP has already
        /// lowercased. Each "2" variant has "=" where the header text would have ": ".
        /// </summary>
        internal const string RECEIVED_BY = "received: by";
        internal const string RECEIVED_BY2 = "received=by";

        internal const string X_RECEIVED_BY = "x-received: by";
        internal const string X_RECEIVED_BY2 = "x-received=by";

        internal const string RECEIVED_FROM = "received: from";
        internal const string RECEIVED_FROM2 = "received=from";

        internal const string X_RECEIVED_FROM2 = "x-received=from";
        internal const string X_RECEIVED_FROM = "x-received: from";

        /// <summary>
        /// Mixed case does no harm here because ContainsEmailTag lowercases both sides before
        /// comparing.
        /// </summary>
        internal const string X_ORIGINATING_IP = "X-Originating-IP:";

        internal const string WITH_TAG = "with";

        /// <summary>
        /// Known header tags that stop GetIP from appending continuation lines; ContainsEmailTag
        /// and IsMailTag compare against them case-insensitively.
        /// </summary>
        private string[] EmailTags;

        #endregion Class Member Declarations

        #region Constructors

        public EmailHopViewPresenter()
        {
            // Both RECEIVED_BY and RECEIVED_FROM are in the list, so any following line that
            // contains another received prefix ends the current hop's text.
            EmailTags = new string[]
            {
                RECEIVED_BY,
                X_RECEIVED_BY,
                RECEIVED_FROM,
   "Received-SPF:",
                "Authentication-Results:",
                "delivered-to:",
                "return-path:",
                "from:",
                "to:",
                "Subject:",
                "date:",
                "cc:",
                "bcc:",
                "message-id:",
                "MIME-Version:",
                "Content-Type:",
                "Content-Length:",
                "X-Mailer:",
                "Thread-Index:",
                "Content-Language:",
                "Content-Transfer-Encoding:",
                "Delivered-To:",
                "Sent:",
                "Posted By:",
                "X-Apparently-To:",
                "X-YMailISG:",
                X_ORIGINATING_IP,
                "Content-Transfer-Encoding:",
                "DKIM-Signature:"
            };
        }
        #endregion Constructors

        #region Private Functions

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void GetData(ArrayList p_IPList, string DestinationDomainName, out ArrayList emailHopDetails)
        {
            int count = 0;

            string sourceIP = string.Empty;
            string destinationIP = string.Empty;
            string time = string.Empty;

            string line = string.Empty;

            string[] data = null;

            EmailHopDetails emailHop = null;

            emailHopDetails = null;

            try
            {
                count = p_IPList.Count;

                if (count != 0)
                {
                    // With a single entry there is no neighbour to pair with, so that entry
                    // becomes the source and the reported domain becomes the destination.
                    if (count == 1)//only one hop
                    {
                        emailHopDetails = new ArrayList();

                        line = p_IPList[0].ToString();

                        data = line.Split(new string[] { "__" }, StringSplitOptions.RemoveEmptyEntries);
                        sourceIP = data[0];

                        if (data.Length > 1)
                        {
                            time = data[1];
                        }

                        // destinationIP is still empty at this point, so the destination always
                        // comes from DestinationDomainName in the one-hop case.
                        if (string.IsNullOrEmpty(destinationIP))
                        {
                            destinationIP = DestinationDomainName;
                        }

                        emailHop = new EmailHopDetails();

                        if (!string.IsNullOrEmpty(sourceIP))
                            emailHop.SourceIP = sourceIP.ToUpper();

                        if (!string.IsNullOrEmpty(destinationIP))
                            emailHop.DestinationIP = destinationIP.ToUpper();

                        if (!string.IsNullOrEmpty(time))
                            emailHop.Time = time.ToUpper();

                        emailHopDetails.Add(emailHop);
                    }
                    else
                    {
                        emailHopDetails = new ArrayList();

                        // Walks pairs from the end: entry i is the source and entry i-1 is the
                        // destination, and the time is taken from entry i-1. For [A__t1, B__t2,
                        // C__t3] this yields C→B at t2, then B→A at t1. The loop stops at i=1, so
                        // n entries give n-1 hops.
                        for (int i = count - 1; i > 0; i--)
                        {
                            // A failure on one pair is logged, and the loop goes on to the
                            // remaining pairs.
                            try
                            {
                                line = p_IPList[i].ToString();
                                data = line.Split(new string[] { "__" }, StringSplitOptions.RemoveEmptyEntries);
                                sourceIP = data[0];
                                line = string.Empty;
                                data = null;
                                // The time is cleared so that a destination entry with no time
                                // part does not inherit the previous pair's time.
                                time = string.Empty;

                                line = p_IPList[i - 1].ToString();
                                data = line.Split(new string[] { "__" }, StringSplitOptions.RemoveEmptyEntries);
                                destinationIP = data[0];

                                if (data.Length > 1) time = data[1];

                                if (string.IsNullOrEmpty(destinationIP))
                                {
                                    destinationIP = DestinationDomainName;
                                }

                                emailHop = new EmailHopDetails();

                                if (!string.IsNullOrEmpty(sourceIP))
                                    emailHop.SourceIP = sourceIP.ToUpper();

                                if (!string.IsNullOrEmpty(destinationIP))
                                    emailHop.DestinationIP = destinationIP.ToUpper();

                                if (!string.IsNullOrEmpty(time))
                                    emailHop.Time = time.ToUpper();

                                emailHopDetails.Add(emailHop);
                            }
                            catch(Exception ex)
                            {
                                MainUserControl.LogError(CLASS_NAME, "GetData", ex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "GetData", ex);
            }
            finally
            {
                // These are local copies, so clearing them does not change the caller's list or
                // the out result.
                p_IPList = null;
                DestinationDomainName = null;
                sourceIP = null;
                destinationIP = null;
                time = null;
                line = null;
                data = null;
            }
        }

        /// <summary>
        /// Used for parsing the IP address
        /// </summary>
        /// <param name="p_EmailHeader"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private MatchCollection GetIPAddress(string p_EmailHeader)
        {
            MatchCollection matches = null;

            try
            {
                Regex regEx = new Regex(@"\b\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}\b");

                matches = regEx.Matches(p_EmailHeader);

            }
            catch (Exception ex)
            { 
                MainUserControl.LogError(CLASS_NAME, "GetIPAddress", ex); 
            }

            return matches;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ArrayList GetIP(string p_EMLHeader, out string DestinationDomainName)
        {
            ArrayList listIP = new ArrayList();
            DestinationDomainName = null;

            string currentIP = null;
            string finalIp = null;
            try
            {
                string[] lines = getLines(p_EMLHeader.Trim());

                for (int i = 0; i < lines.Length; i++)
                {
                    try
                    {
                        // The line is lowercased before any prefix test, which is why the
                        // constants are compared through ToLower.
                        string line = lines[i].ToLower().Trim();

                        // "x-received: by" also contains "received: by", so the plain prefix test
                        // alone already admits X-Received lines. The extra tests keep the check
                        // symmetric with the "=" forms.
                        if (line.Contains(RECEIVED_BY.ToLower()) ||
                            line.Contains(X_RECEIVED_BY.ToLower()) ||
                            line.Contains(X_RECEIVED_BY2.ToLower()) ||
                            line.Contains(RECEIVED_BY2.ToLower()))
                        {
                            
                            MatchCollection matches = GetIPAddress(line);

                            string ip = string.Empty;
                            string dateTime = string.Empty;

                            if (matches.Count > 0)
                            {
                                ip = matches[0].Value;

                                // Only a plain received-by line (not x-received) updates
                                // currentIP.
                                if ((line.Contains(RECEIVED_BY.ToLower()) &&
                                    !line.Contains(X_RECEIVED_BY.ToLower())) ||
                                    (line.Contains(RECEIVED_BY2.ToLower()) &&
                                    !line.Contains(X_RECEIVED_BY2.ToLower())))
                                {
                                    currentIP = ip;
                                }
                            }

                            // With no IPv4 address, the host text before "with" is used. A line
                            // with no usable name is skipped and adds no entry.
                            if (string.IsNullOrEmpty(ip))//means no IPaddress
                            {
                                ip = GetIpAlternateName(line);

                                if (string.IsNullOrEmpty(ip))
                                {
                                    continue;
                                }
                            }

                            // At m = 0 the received line itself is tested for a time. After that,
                            // each later line is appended until one contains a known tag or the
                            // header ends. The first strict date match wins and stops the loop.
                            // Otherwise the text after the first semicolon in the growing line is
                            // kept, and later iterations overwrite it.
                            for (int m = 0; m < lines.Length - i; m++)
                            {
                                if (m > 0)
                                {
                                    if (ContainsEmailTag(lines[i + m].ToLower().Trim()))
                                    {
                                        break;
                                    }
                                    line += " " + lines[i + m].ToLower().Trim();
                                }

                                matches = GetTime(line);

                                if (matches.Count > 0)
                                {
                                    dateTime = matches[0].Value;
                                    break;
                                }

                                //date and time might be stored in a different way
                                //use following method to collect date and time
                                dateTime = GetTheDateTime(line);
                            }

                            // The key is the exact combined string, so the same IP with a
                            // different time is stored again.
                            if (!listIP.Contains(ip + "__" + dateTime))
                                listIP.Add(ip + "__" + dateTime);

                        }

                        // This is not an else branch: a line that holds both a by and a from
                        // prefix is handled by both blocks. The continue statements above also
                        // skip this block when no name is found.
                        if (line.Contains(RECEIVED_FROM.ToLower()) ||
                            line.Contains(X_RECEIVED_FROM.ToLower()) ||
                            line.Contains(X_RECEIVED_FROM2.ToLower()) ||
                            line.Contains(RECEIVED_FROM2.ToLower()))
                        {
                            MatchCollection matches = GetIPAddress(line);

                            string ip = string.Empty;
                            string dateTime = string.Empty;

                            if (matches.Count > 0)
                            {
                                ip = matches[0].Value;
                            }

                            if (string.IsNullOrEmpty(ip))//means no IPaddress
                            {
                                ip = GetIpAlternateName(line);

                                if (string.IsNullOrEmpty(ip))
                                {
                                    continue;
                                }
                            }

                            //receive from means source ip,so store
                            for (int m = 0; m < lines.Length - i; m++)
                            {
                                if (m > 0)
                                {
                                    if (ContainsEmailTag(lines[i + m].ToLower().Trim()))
                                    {
                                        break;
                                    }
                                    line += " " + lines[i + m].ToLower().Trim();
                                }

                                // The test runs on the growing line, so text appended from
                                // continuation lines can satisfy it. Because "x-received: from"
                                // contains "received: from", X-Received lines also reach this
                                // branch.
                                if (line.Contains(RECEIVED_FROM.ToLower()) || 
                                    line.Contains(RECEIVED_FROM2.ToLower()))
                                {
                                    finalIp = ip;

                                    //fetch destination domain name
                                    matches = GetDestinationDomain(line);

                                    if (matches.Count > 0)
                                    {
                                        // Only the first domain found across the whole header is
                                        // kept. The first three characters ("by ") are cut off, so
                                        // "by mx.example.com" gives "mx.example.com".
                                        if (string.IsNullOrEmpty(DestinationDomainName))
                                            DestinationDomainName = matches[0].Value.Substring(3);
                                    }
                                }

                                matches = GetTime(line);

                                if (matches.Count > 0)
                                {
                                    dateTime = matches[0].Value;
                                    break;
                                }

                                dateTime = GetTheDateTime(line);
                            }

                            // A received-from entry uses the same "ip__time" form as the
                            // received-by entries, so GetData treats both alike.
                            if (!listIP.Contains(ip + "__" + dateTime))
                                listIP.Add(ip + "__" + dateTime);
                        }
                    }
                    catch (Exception ex)
                    {
                        MainUserControl.LogError(CLASS_NAME, "GetIP", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "GetIP", ex);
            }
            finally
            {
                currentIP = null;
                finalIp = null;
                p_EMLHeader = null;
            }
            return listIP;
        }

        /// <summary>
        /// used for geting the Date and Time from the given data and this is
        /// alternet to the GetTime function
        /// </summary>
        /// <param name="f_Line"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetTheDateTime(string f_Line)
        {
            // Fallback time extraction: returns the trimmed text after the first semicolon, or
            // null when there is no semicolon. A null result makes GetIP store "ip__", which
            // GetData reads as no time.
            string dateTime = null;
            int semicolonIndex = -1;
            
            try
            {

                if (f_Line == null)
                    return null;

                if (f_Line.Contains(";"))
                {
                    semicolonIndex = f_Line.IndexOf(";");
                    dateTime = f_Line.Substring(semicolonIndex + 1);
                    dateTime = dateTime.Trim();
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "GetTheDateTime", ex);
            }
            return dateTime;
        }

        /// <summary>
        /// Used for getting the Alternative Name to ipaddress
        /// </summary>
        /// <param name="f_Line"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetIpAlternateName(string f_Line)
        {
            int index = -1;
            string name = null;
            try
            {
                if (string.IsNullOrEmpty(f_Line)) return null;

                // The name ends one character before "with", which drops the separating space.
                // When "with" is missing or starts the line, Substring throws, the error is
                // logged, and null is returned, so GetIP skips the line.
                index = f_Line.IndexOf(WITH_TAG);
                name = f_Line.Substring(0, index - 1);

                // Only the first matching prefix is removed. Since "received: by" is tested before
                // "x-received: by", an X-Received line keeps a leading "x-" in its name.
                if (name.ToLower().Contains(RECEIVED_BY.ToLower()))
                    name = name.ToLower().Replace(RECEIVED_BY.ToLower(), "");
                else if (name.ToLower().Contains(RECEIVED_FROM.ToLower()))
                    name = name.ToLower().Replace(RECEIVED_FROM.ToLower(), "");
                else if (name.ToLower().Contains(X_RECEIVED_BY.ToLower()))
                    name = name.ToLower().Replace(X_RECEIVED_BY.ToLower(), "");
                else if (name.ToLower().Contains(X_RECEIVED_FROM.ToLower()))
                    name = name.ToLower().Replace(X_RECEIVED_FROM.ToLower(), "");
                else if (name.ToLower().Contains(X_RECEIVED_FROM2.ToLower()))
                    name = name.ToLower().Replace(X_RECEIVED_FROM2.ToLower(), "");
                else if (name.ToLower().Contains(RECEIVED_FROM2.ToLower()))
                    name = name.ToLower().Replace(RECEIVED_FROM2.ToLower(), "");
                else if (name.ToLower().Contains(RECEIVED_BY2.ToLower()))
                    name = name.ToLower().Replace(RECEIVED_BY2.ToLower(), "");
                else if (name.ToLower().Contains(X_RECEIVED_BY2.ToLower()))
                    name = name.ToLower().Replace(X_RECEIVED_BY2.ToLower(), "");

                name = name.Trim();
            }
            catch (Exception ex)
            { 
                MainUserControl.LogError(CLASS_NAME, "GetIpAlternateName", ex); 
            }

            return name;
        }

        /// <summary>
        /// Used for parsing the Time in recieved identifer
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private MatchCollection GetTime(string data)
        {
            MatchCollection matches = null;

            try
            {
                //(http://regexlib.com/REDetails.aspx?regexp_id=5608)

                Regex regEx = new Regex(@"\b[A-Za-z]{3}\,\s\d{2}\s[a-z,A-Z]{3}\s\d{4}\s\d{2}\:\d{2}\:\d{2}\b [\-\+]{1}\d{4}\b");

                matches = regEx.Matches(data);
            }
            catch (Exception ex)
            { 
                MainUserControl.LogError(CLASS_NAME, "GetTime", ex); 
            }

            return matches;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private MatchCollection GetDestinationDomain(string data)
        {
            MatchCollection matches = null;

            try
            {
                // Matches "by " followed by letter-only labels joined by dots and ending in a
                // two-to-six-letter label. Host names that contain digits or hyphens before the
                // matched part are not captured whole.
                Regex regEx = new Regex(@"\b[bB]{1}[yY]{1}\s([A-Za-z]+\.)+[A-Za-z]{2,6}\b");

                matches = regEx.Matches(data);
            }
            catch (Exception ex)
            { 
                MainUserControl.LogError(CLASS_NAME, "GetDestinationDomain", ex); 
            }

            return matches;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string[] getLines(string data)
        {
            ArrayList lineArray = new ArrayList();
            string[] lines = null;
            try
            {
                string[] newLine = new string[] { "\n" };
                string unfoldedData = "";
                for (int i = 0; i < data.Length; i++)
                {
                    char c = data[i];
                    if (c == '\n')
                    {
                        // The caller trims the header first, so it cannot end in "\n", and the
                        // look-ahead stays inside the string.
                        if (data[i + 1] == '\t')
                        {
                            c = '\t';
                        }
                    }
                    unfoldedData += c;
                }

                lines = unfoldedData.Split(newLine, StringSplitOptions.RemoveEmptyEntries);

            }
            catch (Exception ex)
            { 
                MainUserControl.LogError(CLASS_NAME, "getLines", ex); 
            }

            return lines;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsMailTag(string word)
        {
            bool isMailTag = false;

            try
            {
                if (string.IsNullOrEmpty(word))
                {
                    return false;
                }

                string lowerWord = word.ToLower().Trim();

                for (int i = 0; i < EmailTags.Length; i++)
                {
                    if (lowerWord == EmailTags[i].ToLower().Trim())
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            { 
                MainUserControl.LogError(CLASS_NAME, "IsMailTag", ex); 
            }

            return isMailTag;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ContainsEmailTag(string word)
        {
            bool isMailTag = false;

            try
            {
                if (string.IsNullOrEmpty(word))
                {
                    return false;
                }

                string lowerWord = word.ToLower().Trim();

                for (int i = 0; i < EmailTags.Length; i++)
                {
                    if (lowerWord.Contains(EmailTags[i].ToLower().Trim()))
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            { 
                MainUserControl.LogError(CLASS_NAME, "ContainsEmailTag", ex); 
            }

            return isMailTag;
        }
        #endregion Private Functions

        #region Internal Override Functions

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override object InitViewDetails(object p_objectToView)
        {
            return p_objectToView;
        }
        #endregion Internal Override Functions

        #region Hop List
        /// <summary>
        /// One displayed hop. Fields left unset stay null, and set values are upper-cased by
        /// GetData.
        /// </summary>
        internal class EmailHopDetails
        {
            internal string SourceIP;
            internal string DestinationIP;
            internal string Time;
        }

        /// <summary>
        /// Pairs a source address with a domain name.
        /// </summary>
        internal class IPDetails
        {
            internal string SourceIP;
            internal string DestinationDomainName;
        }
        #endregion Hop List
    }
}
