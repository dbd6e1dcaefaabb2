/*
 * Sends blocking HTTP GET, POST, PUT and DELETE requests and converts between JSON text and
 * objects. Each request method builds a WebRequest, writes a UTF-8 JSON body when it has one,
 * reads the whole reply, HTML-decodes it and returns it. Any exception makes a request method
 * return an empty string. The protected helpers serialize and deserialize with
 * DataContractJsonSerializer or JavaScriptSerializer and let their exceptions propagate. All
 * members are static and share no state.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;

namespace UC_Mystic_Light
{
    #region WebClient

    /// <summary>
    /// Inside this namespace this class takes precedence over System.Net.WebClient, because types
    /// in the enclosing namespace win over types imported by using directives.
    /// </summary>
    public class WebClient
    {
        public WebClient()
        {
        }

        /// <summary>
        /// iTimeout is in milliseconds (default 200). A timeout, a failed connection or a
        /// non-success status throws inside the try, so an empty result can mean either failure or
        /// an empty body.
        /// </summary>
        public static string WebRequestGet(string url, int iTimeout = 200)
        {
            string sData = "";
            try
            {
                WebRequest request = WebRequest.Create(url);
                request.Timeout = iTimeout;
                request.Method = "GET";
                WebResponse response = request.GetResponse();

                Stream iStream = response.GetResponseStream();

                StreamReader reader = new StreamReader(iStream);
                string ch = reader.ReadToEnd();
                reader.Close();
                iStream.Close();
                response.Close();

                // The reply is HTML-decoded before it is returned, so an entity such as "&amp;"
                // inside a JSON value comes back as "&".
                sData = WebUtility.HtmlDecode(ch);
                ch = "";
            }
            catch
            {
            }

            return sData;
        }

        /// <summary>
        /// The timeout here is fixed at 200 ms. A null sData makes GetBytes throw, which is caught
        /// and returns an empty string.
        /// </summary>
        public static string WebRequestPost(string url, string sData)
        {
            string sResult = "";
            try
            {
                WebRequest request = WebRequest.Create(url);
                request.Timeout = 200;
                request.Method = "POST";

                byte[] postDataByteArray = Encoding.UTF8.GetBytes(sData);

                request.ContentType = "application/json; charset=utf-8";
                // ContentLength counts UTF-8 bytes, not characters, so "é" sets it to 2; it must
                // be set before GetRequestStream.
                request.ContentLength = postDataByteArray.Length;

                Stream iPostStream = request.GetRequestStream();
                iPostStream.Write(postDataByteArray, 0, postDataByteArray.Length);
                // The body stream is closed before GetResponse so the request body is complete
                // when the response is awaited.
                iPostStream.Close();

                WebResponse response = request.GetResponse();

                Stream iStream = response.GetResponseStream();

                StreamReader reader = new StreamReader(iStream);
                string ch = reader.ReadToEnd();
                reader.Close();
                iStream.Close();
                response.Close();

                sResult = WebUtility.HtmlDecode(ch);
                ch = "";
            }
            catch (Exception)
            {
            }
            return sResult;
        }

        /// <summary>
        /// Same flow as WebRequestPost, but with a 1000 ms timeout.
        /// </summary>
        public static string WebRequestPut(string url, string sData)
        {
            string sResult = "";
            try
            {
                WebRequest request = WebRequest.Create(url);
                request.Timeout = 1000;
                request.Method = "PUT";
                Byte[] postDataByteArray = Encoding.UTF8.GetBytes(sData);

                request.ContentType = "application/json; charset=utf-8";
                request.ContentLength = postDataByteArray.Length;

                Stream iPostStream = request.GetRequestStream();
                iPostStream.Write(postDataByteArray, 0, postDataByteArray.Length);
                iPostStream.Close();

                WebResponse response = request.GetResponse();

                Stream iStream = response.GetResponseStream();

                StreamReader reader = new StreamReader(iStream);
                string ch = reader.ReadToEnd();
                reader.Close();
                iStream.Close();
                response.Close();

                sResult = WebUtility.HtmlDecode(ch);
                ch = "";
            }
            catch (Exception)
            {
            }
            return sResult;
        }

        /// <summary>
        /// Sends a JSON body with DELETE using the same flow as WebRequestPut, including the 1000
        /// ms timeout.
        /// </summary>
        public static string WebRequestDelete(string url, string sData)
        {
            string sResult = "";
            try
            {
                WebRequest request = WebRequest.Create(url);
                request.Timeout = 1000;
                request.Method = "DELETE";
                Byte[] postDataByteArray = Encoding.UTF8.GetBytes(sData);

                request.ContentType = "application/json; charset=utf-8";
                request.ContentLength = postDataByteArray.Length;

                Stream iPostStream = request.GetRequestStream();
                iPostStream.Write(postDataByteArray, 0, postDataByteArray.Length);
                iPostStream.Close();

                WebResponse response = request.GetResponse();

                Stream iStream = response.GetResponseStream();

                StreamReader reader = new StreamReader(iStream);
                string ch = reader.ReadToEnd();
                reader.Close();
                iStream.Close();
                response.Close();
                
                sResult = WebUtility.HtmlDecode(ch);
                ch = "";
            }
            catch (Exception)
            {
            }
            return sResult;
        }

        /// <summary>
        /// ToArray copies only the bytes written, not the stream's spare capacity, so no trailing
        /// zero bytes reach the string; a type the serializer cannot handle throws, uncaught.
        /// </summary>
        protected static string JsonSerializer<T>(T t)
        {
            var ret = string.Empty;

            var sw = new MemoryStream();
            var ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(T));
            ser.WriteObject(sw, t);
            ret = Encoding.UTF8.GetString(sw.ToArray());

            sw.Close();

            return ret;
        }

        /// <summary>
        /// A null string makes GetBytes throw and malformed JSON throws from ReadObject; unlike the
        /// request methods, neither is caught here.
        /// </summary>
        protected static T JsonDeserialize<T>(string jsonString)
        {
            T obj = default(T);

            var ds = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(T));

            MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
            obj = (T)ds.ReadObject(ms);

            return obj;
        }

        /// <summary>
        /// Relies on System.Web.Extensions; it matches JSON keys to public members without needing
        /// data-contract attributes.
        /// </summary>
        protected static T JavaScriptDeserialize<T>(string jsonString)
        {
            System.Web.Script.Serialization.JavaScriptSerializer ser = new System.Web.Script.Serialization.JavaScriptSerializer();
            return ser.Deserialize<T>(jsonString);
        }
    }
    #endregion
}
