/*
 * SOAP client for the update service: each new instance takes its endpoint from the
 * ServiceUpdateUrl app setting, and getIsUpdate posts a version string as num.
 */
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace QuateNor.ServiceUpdate
{
    /// <summary>
    /// 更新服务的 SOAP 客户端，服务地址取自 App.config 的 ServiceUpdateUrl
    /// </summary>
    [WebServiceBinding(Name = "UpdateSoap", Namespace = "http://tempuri.org/")]
    public class Update : SoapHttpClientProtocol
    {
        public Update()
        {
            this.Url = ConfigurationManager.AppSettings["ServiceUpdateUrl"];
        }

        /// <summary>
        /// 发送当前版本号，有新版本时返回新版本，否则返回空
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/getIsUpdate")]
        public string getIsUpdate(string num)
        {
            // Invoke returns the response values in an array, and element 0 is the method's return
            // value.
            return (string)this.Invoke("getIsUpdate", new object[] { num })[0];
        }
    }
}
