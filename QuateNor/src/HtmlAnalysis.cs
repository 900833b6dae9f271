/*
 * Downloads a web page, decodes it with a caller-chosen encoding and parses it with
 * HtmlAgilityPack. It pulls out either the links inside one container element or that element's
 * inner HTML. The container is found by id when Type is 0, or as the last match of an XPath when
 * Type is 1. HtmlAns collects each link's text and absolute address into a two-column DataTable,
 * and HtmlStr returns the container's markup. Download errors become an empty page, while later
 * failures give null from HtmlAns and an empty string from HtmlStr.
 */
using System;
using System.Text;
using HtmlAgilityPack;
using System.Data;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;

namespace QuateNor
{
    class HtmlAnalysis
    {
        /// <param name="Type">0 get 1  Select</param>
        public DataTable HtmlAns(string url, System.Text.Encoding endi,string GetID, string GetClass, int Type)
        {
            HtmlAgilityPack.HtmlDocument htmlDoc = new HtmlAgilityPack.HtmlDocument();
            DataTable datatable = new DataTable();
            datatable.Columns.Add(new DataColumn("Title", typeof(string)));
            datatable.Columns.Add(new DataColumn("Url", typeof(string)));
            //分析
            try
            {
                // A failed download loads an empty document; with Type 0 that finds no container,
                // and an empty table is returned, not null.
                htmlDoc.LoadHtml(GetPageData(url, endi));
                HtmlNode UrlNode = null;
                if (Type == 0)
                {
                    UrlNode = htmlDoc.GetElementbyId(GetID);
                }
                else if (Type == 1)
                {
                    // SelectNodes gives null when nothing matches; the resulting exception is
                    // caught below, so the method returns null.
                    HtmlNodeCollection NodeSet = htmlDoc.DocumentNode.SelectNodes(GetID);
                    // The last match is taken; with a Type other than 0 or 1, UrlNode stays null
                    // and the table comes back empty.
                    UrlNode = NodeSet[(NodeSet.Count - 1)];
                }

                if (UrlNode != null)
                {
                    // GetClass is an XPath relative to the container that picks the link elements;
                    // one without an href, such as an anchor, is skipped.
                    HtmlNodeCollection nodeAxx = UrlNode.SelectNodes(GetClass);
                    for (int i = 0; i < nodeAxx.Count; i++)
                    {
                        HtmlNode nodeItem = nodeAxx[i];
                        if (string.IsNullOrEmpty(nodeItem.OuterHtml) == false && nodeItem.Attributes["href"] != null)
                        {
                            string title = nodeItem.InnerText;
                            HtmlAttributeCollection hac = nodeItem.Attributes;
                            string val = hac["href"].Value;
                            // The check looks for a scheme anywhere in the string, so only hrefs
                            // containing neither text are rewritten.
                            if (val.Contains("http://") == false && val.Contains("https://") == false)
                            {
                                if (val.StartsWith("/"))
                                {
                                    // The site root is the page address's scheme, host and port.
                                    string bace = new Uri(url).GetLeftPart(UriPartial.Authority);
                                    val = bace + val;
                                }
                                else
                                {
                                    val = new Uri(new Uri(url), ".").ToString() + hac["href"].Value;
                                }
                            }
                            datatable.Rows.Add(new object[] { title, val });
                            // Pauses 10 ms after each link, so a container holding 200 links adds
                            // about 2 seconds.
                            Thread.Sleep(10);

                        }
                    }
                }
            }
            catch { return null; }
            return datatable;
        }
        /// <summary>
        /// Same steps as the overload above, but it parses into htmlDoc, which still holds the
        /// downloaded page after the call returns, even when link extraction fails.
        /// </summary>
        public DataTable HtmlAns(HtmlAgilityPack.HtmlDocument htmlDoc,string url, System.Text.Encoding endi,string GetID, string GetClass, int Type)
        {
            DataTable datatable = new DataTable();
            datatable.Columns.Add(new DataColumn("Title", typeof(string)));
            datatable.Columns.Add(new DataColumn("Url", typeof(string)));
            //分析
            try
            {
                htmlDoc.LoadHtml(GetPageData(url, endi));
                HtmlNode UrlNode = null;
                if (Type == 0)
                {
                    UrlNode = htmlDoc.GetElementbyId(GetID);
                }
                else if (Type == 1)
                {
                    HtmlNodeCollection NodeSet = htmlDoc.DocumentNode.SelectNodes(GetID);
                    UrlNode = NodeSet[(NodeSet.Count - 1)];
                }

                if (UrlNode != null)
                {
                    HtmlNodeCollection nodeAxx = UrlNode.SelectNodes(GetClass);
                    for (int i = 0; i < nodeAxx.Count; i++)
                    {
                        HtmlNode nodeItem = nodeAxx[i];
                        if (string.IsNullOrEmpty(nodeItem.OuterHtml) == false && nodeItem.Attributes["href"] != null)
                        {
                            string title = nodeItem.InnerText;
                            HtmlAttributeCollection hac = nodeItem.Attributes;
                            string val = hac["href"].Value;
                            if (val.Contains("http://") == false && val.Contains("https://") == false)
                            {
                                if (val.StartsWith("/"))
                                {
                                    // The site root is the page address's scheme, host and port.
                                    string bace = new Uri(url).GetLeftPart(UriPartial.Authority);
                                    val = bace + val;
                                }
                                else
                                {
                                    val = new Uri(new Uri(url), ".").ToString() + hac["href"].Value;
                                }
                            }
                            datatable.Rows.Add(new object[] { title, val });
                            Thread.Sleep(10);

                        }
                    }
                }
            }
            catch { return null; }
            return datatable;
        }
        /// <summary>
        /// 返回字符串分析
        /// </summary>
        /// <param name="Type">0 Get 1 Select</param>
        public string HtmlStr(string url, System.Text.Encoding endi, string GetID, int Type)
        {
            try
            {
                HtmlAgilityPack.HtmlDocument htmlDoc = new HtmlAgilityPack.HtmlDocument();
                htmlDoc.LoadHtml(GetPageData(url, endi));
                if (Type == 0)
                {
                    // GetElementbyId returns null for an unknown id; the dereference then throws,
                    // and the catch turns that into an empty string.
                    return htmlDoc.GetElementbyId(GetID).InnerHtml;
                }
                else if (Type == 1)
                {
                    HtmlNodeCollection NodeSet = htmlDoc.DocumentNode.SelectNodes(GetID);
                    return NodeSet[(NodeSet.Count - 1)].InnerHtml;
                }
                else
                {
                    return "";
                }
            }
            catch { return ""; }
        }
        public string HtmlStr(HtmlAgilityPack.HtmlDocument htmlDoc,string url, System.Text.Encoding endi, string GetID, int Type)
        {
            try
            {
                // Loads into the caller's document, replacing what it held before.
                htmlDoc.LoadHtml(GetPageData(url, endi));
                if (Type == 0)
                {
                    return htmlDoc.GetElementbyId(GetID).InnerHtml;
                }
                else if (Type == 1)
                {
                    HtmlNodeCollection NodeSet = htmlDoc.DocumentNode.SelectNodes(GetID);
                    return NodeSet[(NodeSet.Count - 1)].InnerHtml;
                }
                else
                {
                    return "";
                }
            }
            catch { return ""; }
        }
        /// <summary>
        /// 获取网页源码
        /// </summary>
        private string GetPageData(string url, System.Text.Encoding endi)
        {
            try
            {
                using WebClient TheWebClient = new WebClient();
                // Requests carry the default credentials of the current process's security
                // context.
                TheWebClient.Credentials = CredentialCache.DefaultCredentials;//获取或设置用于对向 
                //Internet 资源的请求进行身份验证的网络凭据。 
                Byte[] pageData = TheWebClient.DownloadData(url);
                // Bytes are decoded with endi as given; a wrong encoding garbles the text but does
                // not throw.
                return endi.GetString(pageData);
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
