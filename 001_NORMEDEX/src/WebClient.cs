/*
 * Static helpers send HTTP GET, POST, PUT and DELETE requests and return the response body as an
 * HTML-decoded string. Any failure, including timeouts and HTTP error statuses that make
 * GetResponse throw, yields an empty string. Request bodies are sent as UTF-8 JSON. Timeouts are
 * fixed per method: 200 ms for POST, 1000 ms for PUT and DELETE, and a caller-chosen value
 * defaulting to 200 ms for GET. Protected helpers convert objects to and from JSON with two
 * different serializers, and unlike the request methods they let exceptions propagate.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Security.Principal;
using System.Text;
using System.Web.Script.Serialization;

namespace NORMEDEX
{
    public class WebClient
    {
        public WebClient(){}


        /// <summary>
        /// iTimeout is in milliseconds. A failed request and a successful empty body both return
        /// "", so callers cannot tell them apart.
        /// </summary>
        public static string WebRequestGet(string url, int iTimeout = 200)
        {
            string data = "";
            string status = "";

            try
            {
                WebRequest request = WebRequest.Create(url);
                request.Timeout = iTimeout;
                request.Method = "GET";

                WebResponse response = request.GetResponse();
                Stream stream = response.GetResponseStream();
                StreamReader readStream = new StreamReader(stream);

                string result = readStream.ReadToEnd();

                readStream.Close(); stream.Close(); response.Close();
                // HTML entities are decoded, so a body containing "&amp;" comes back as "&", even
                // inside JSON strings.
                data = WebUtility.HtmlDecode(result);
                status = "OK";
                result = "";
            }
            catch { }
            return (data);
        }
        /// <summary>
        /// sData must not be null. Encoding.GetBytes would throw, the catch would swallow it, and
        /// the method would return "".
        /// </summary>
        public static string WebRequestPost(string url, string sData)
        {
            string data = "";
            string status = "";

            try
            {
                WebRequest request = WebRequest.Create(url);
                request.Timeout = 200;
                request.Method = "POST";

                byte[] data_arr_1 = Encoding.UTF8.GetBytes(sData);

                //name of your content into the header content changes everytime
                request.ContentType = "application/json; charset=utf-8";
                // Set from the UTF-8 byte count, not the character count. For example, "é" is one
                // character but two bytes.
                request.ContentLength = data_arr_1.Length;

                //Stream of your data to be transmitted
                Stream stream = request.GetRequestStream();
                //acces to datas with this Stream
                stream.Write(data_arr_1, 0, data_arr_1.Length);
                //need to close with this stream 
                stream.Close();

                WebResponse response = request.GetResponse();
                stream = response.GetResponseStream();
                StreamReader readStream = new StreamReader(stream);

                string result = readStream.ReadToEnd();
                readStream.Close(); stream.Close(); response.Close();

                data = WebUtility.HtmlDecode(result);
                status = "OK";
                result = "";
            }
            catch (Exception ex) { }
            return (data);
        }
        /// <summary>
        /// Same flow as WebRequestPost, but with a longer 1000 ms timeout.
        /// </summary>
        public static string WebRequestPut(string url, string sData)
        {
            string data = "";
            string status = "";

            try
            {
                WebRequest request = WebRequest.Create(url);
                request.Timeout = 1000;
                request.Method = "PUT";

                byte[] data_arr_1 = Encoding.UTF8.GetBytes(sData);

                //name of your content into the header content changes everytime
                request.ContentType = "application/json; charset=utf-8";
                request.ContentLength = data_arr_1.Length;

                //Stream of your data to be transmitted
                Stream stream = request.GetRequestStream();
                //acces to datas with this Stream
                stream.Write(data_arr_1, 0, data_arr_1.Length);
                //need to close with this stream 
                stream.Close();

                WebResponse response = request.GetResponse();
                stream = response.GetResponseStream();
                StreamReader readStream = new StreamReader(stream);

                string result = readStream.ReadToEnd();
                readStream.Close(); stream.Close(); response.Close();

                data = WebUtility.HtmlDecode(result);
                status = "OK";
                result = "";
            }
            catch (Exception ex) { }
            return (data);
        }
        /// <summary>
        /// Sends a JSON body even on DELETE, with the same 1000 ms timeout and the same
        /// empty-string result on failure.
        /// </summary>
        public static string WebRequestDelete(string url, string sData)
        {
            string data = "";
            string status = "";

            try
            {
                WebRequest request = WebRequest.Create(url);
                request.Timeout = 1000;
                request.Method = "DELETE";

                byte[] data_arr_1 = Encoding.UTF8.GetBytes(sData);

                //name of your content into the header content changes everytime
                request.ContentType = "application/json; charset=utf-8";
                request.ContentLength = data_arr_1.Length;

                //Stream of your data to be transmitted
                Stream stream = request.GetRequestStream();
                //acces to datas with this Stream
                stream.Write(data_arr_1, 0, data_arr_1.Length);
                //need to close with this stream 
                stream.Close();

                WebResponse response = request.GetResponse();
                stream = response.GetResponseStream();
                StreamReader readStream = new StreamReader(stream);

                string result = readStream.ReadToEnd();
                readStream.Close(); stream.Close(); response.Close();

                data = WebUtility.HtmlDecode(result);
                status = "OK";
                result = "";
            }
            catch (Exception ex) { }
            return (data);
        }

        /// <summary>
        /// The serializer writes UTF-8 bytes into the memory stream, which are then decoded back
        /// into a string.
        /// </summary>
        protected static string JsonSerializer<T>(T t)
        {
            // 建立Serialize物件
            DataContractJsonSerializer ds = new DataContractJsonSerializer(typeof(T));
            // 用來存JSon字串的地方，用MemoryStream比string省記憶體
            MemoryStream ms = new MemoryStream();
            ds.WriteObject(ms, t);  // 把物件t;序列化之後寫入ms之中
            string jsonString = Encoding.UTF8.GetString(ms.ToArray());
            ms.Close();
            return jsonString;
        }
        /// <summary>
        /// Unlike the request methods, malformed JSON is not caught and surfaces as an exception to
        /// the caller.
        /// </summary>
        protected static T JsonDeserialize<T>(string jsonString)
        {
            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(T));
            MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
            return (T)ser.ReadObject(stream);
        }
        /// <summary>
        /// Uses JavaScriptSerializer rather than the data-contract serializer, so the same JSON may
        /// map to members differently than in JsonDeserialize.
        /// </summary>
        protected static T JavaScriptDeserialize<T>(string jsonString)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            return serializer.Deserialize<T>(jsonString);
        }

    }
}
