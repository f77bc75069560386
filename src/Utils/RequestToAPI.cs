using System.Collections.Specialized;
using System.Net;
using System.Text;
using EvtaVel.Library;

namespace EvtaVel.Utils
{
    /// <summary>
    /// POSTs a form to the API (try_connexion) and returns the answer's text.
    /// </summary>
    public class RequestToAPI
    {
        private readonly string _url;
        private readonly NameValueCollection _values;

        public RequestToAPI(string url, NameValueCollection values)
        {
            _url = url;
            _values = values;
        }

        /// <summary>
        /// The answer's text, or null when the server can't be reached (Login shows it as a
        /// connection error).
        /// </summary>
        public string GetResult()
        {
            try
            {
                byte[] response = new WebClient().UploadValues(_url, "POST", _values);
                return Encoding.UTF8.GetString(response);
            }
            catch (Exception ex)
            {
                Logger.Error("### Error 370 ### - " + ex.Message);
                return null;
            }
        }
    }
}
