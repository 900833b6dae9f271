/*
 * Runs HtmlAnalysis and ClassUpdate against local HTTP servers. Serve answers on port 8093 with
 * one fixed page, and UpdateService answers on 8092 with a given version. KeepProgramConfiguration
 * is shared with the form test in StoreTests.
 */
using System;
using System.Configuration;
using System.Data;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using Xunit;

namespace QuateNor.Tests
{
    public class WebTests
    {
        /// <summary>
        /// The list holds four anchors, one without an href, so three links are expected. Their
        /// hrefs are page-relative, host-relative and absolute.
        /// </summary>
        private const string Page = "<html><body><div id=\"list\"><a name=\"top\"></a><a href=\"1.html\">一</a><a href=\"/b/2.html\">二</a>"
            + "<a href=\"http://example.com/3.html\">三</a></div><div id=\"content\"><p>正文</p></div></body></html>";

        /// <summary>
        /// Serves the page above at http://localhost:8093/book/ until disposed.
        /// </summary>
        private static HttpListener Serve()
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:8093/");
            listener.Start();
            // Every path gets the same page. The loop ends when Close makes GetContext throw, and
            // the empty catch absorbs that. As a background thread, it cannot keep the test
            // process alive.
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        byte[] body = Encoding.UTF8.GetBytes(Page);
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            return listener;
        }

        [Fact]
        public void LinkListsAreFoundByIdAndByXPath()
        {
            HttpListener listener = Serve();
            try
            {
                HtmlAnalysis analysis = new HtmlAnalysis();
                // The last argument picks how the locator is read: 0 as an element id and 1 as an
                // XPath. Both must give the same table.
                foreach (DataTable links in new[] {
                    analysis.HtmlAns("http://localhost:8093/book/index.html", Encoding.UTF8, "list", "./a", 0),
                    analysis.HtmlAns(new HtmlAgilityPack.HtmlDocument(), "http://localhost:8093/book/index.html", Encoding.UTF8, "//div[@id='list']", "./a", 1) })
                {
                    Assert.Equal(3, links.Rows.Count);
                    Assert.Equal("一", links.Rows[0]["Title"]);
                    // 1.html resolves against the /book/ folder of the requested URL, while
                    // /b/2.html resolves against the host root.
                    Assert.Equal("http://localhost:8093/book/1.html", links.Rows[0]["Url"]);
                    Assert.Equal("http://localhost:8093/b/2.html", links.Rows[1]["Url"]);
                    Assert.Equal("http://example.com/3.html", links.Rows[2]["Url"]);
                }
                Assert.Equal("<p>正文</p>", analysis.HtmlStr("http://localhost:8093/book/1.html", Encoding.UTF8, "content", 0));
                Assert.Equal("<p>正文</p>", analysis.HtmlStr("http://localhost:8093/book/1.html", Encoding.UTF8, "//div[@id='content']", 1));

                // A missing XPath gives null, while a missing id in HtmlStr gives an empty string.
                Assert.Null(analysis.HtmlAns("http://localhost:8093/book/index.html", Encoding.UTF8, "//div[@id='none']", "./a", 1));
                Assert.Equal("", analysis.HtmlStr("http://localhost:8093/book/1.html", Encoding.UTF8, "none", 0));
            }
            finally
            {
                listener.Close();
            }
            // Once the listener is closed the fetch fails, and HtmlAns gives an empty table rather
            // than null.
            Assert.Equal(0, new HtmlAnalysis().HtmlAns("http://localhost:8093/book/index.html", Encoding.UTF8, "list", "./a", 0).Rows.Count);
        }

        /// <summary>
        /// The first SOAP client made outside the default AppDomain, as xunit's is, makes Mono swap the
        /// configuration that the program reads for ASP.NET's; a started program runs in the default
        /// one. This lets that swap happen once and undoes it.
        /// </summary>
        internal static void KeepProgramConfiguration()
        {
            FieldInfo field = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            // The setting is checked before saving, so the saved object is the program's
            // configuration.
            Assert.NotNull(ConfigurationManager.AppSettings["ConnectionString"]);
            object configuration = field.GetValue(null);
            // This call lets the swap happen; writing the saved object back into the private
            // static field undoes it.
            ClassUpdate.update();
            field.SetValue(null, configuration);
        }

        [Fact]
        public void UpdateAnswersTheNewerVersionOnly()
        {
            KeepProgramConfiguration();
            HttpListener listener = UpdateService.Program.Start("http://localhost:8092/", "1.0.0.1");
            Assert.Equal("1.0.0.1", ClassUpdate.update());
            // Each listener is closed before the next one takes the same prefix.
            listener.Close();

            listener = UpdateService.Program.Start("http://localhost:8092/", "1.0.0.0");
            Assert.Equal("", ClassUpdate.update());
            listener.Close();

            Assert.Equal("", ClassUpdate.update());
        }
    }
}
