/*
 * Sends HTTP GET and POST requests with HttpWebRequest and returns the response body as UTF-8
 * text. Each call builds its own request, so the class keeps no state between calls. GetAsync
 * hands the response to the caller's callback. Get turns any failure into an empty string. Post
 * lets exceptions reach the caller.
 */
using System;
using System.Text;
using System.Net;
using System.IO;

namespace FenvoVel
{
    public class HttpUitls
    {
        /// <summary>
        /// 以异步的方式get请求
        /// 回调方式
        /// </summary>
        /// <param name="Url"></param>
        /// <param name="callback"></param>
        public static void GetAsync(string Url, AsyncCallback callback)
        {
            // The request is passed as the async state, so the callback can read it from
            // IAsyncResult.AsyncState and must call EndGetResponse on it to get the response or
            // the error.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
            request.Proxy = null;
            request.KeepAlive = false;
            request.Timeout = 3000;
            request.Method = "GET";
            request.ContentType = "application/json; charset=UTF-8";
            request.ContentLength = 0;
            request.AutomaticDecompression = DecompressionMethods.GZip;
            //异步获取资源
            request.BeginGetResponse(callback, request);
        }
        /// <summary>
        /// Blocks for up to the 3000 ms timeout and returns the body. If creating the request,
        /// connecting or reading throws, it returns an empty string, so callers cannot tell an
        /// empty body from a failure.
        /// </summary>
        public static string Get(string Url)
        {
            string strResult = "";
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
                request.Proxy = null;
                request.KeepAlive = false;
                request.Timeout = 3000;
                request.Method = "GET";
                request.ContentType = "application/json; charset=UTF-8";
                request.ContentLength = 0;
                request.AutomaticDecompression = DecompressionMethods.GZip;
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                Stream stream = response.GetResponseStream();

                StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                strResult = reader.ReadToEnd();
                reader.Close();

                stream.Close();

                if (response != null)
                    response.Close();
                if (request != null)
                    request.Abort();
            }
            catch
            {
                
            }
            return strResult;
        }
        /// <summary>
        /// Sends Data as a UTF-8 JSON body. ContentLength is set from the encoded byte count, not
        /// the string length, so multi-byte characters are counted correctly. No timeout or proxy
        /// is set here, and errors propagate.
        /// </summary>
        public static string Post(string Url, string Data)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
            request.Method = "POST";

            byte[] buffer = Encoding.UTF8.GetBytes(Data);

            request.ContentType = "application/json; charset=UTF-8";
            request.AutomaticDecompression = DecompressionMethods.GZip;
            request.ContentLength = buffer.Length;

            Stream stream = request.GetRequestStream();
            stream.Write(buffer, 0, buffer.Length);

            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
            string html = reader.ReadToEnd();
            reader.Close();
            stream.Close();

            if (response != null)
                response.Close();
            if (request != null)
                request.Abort();

            return html;
        }
    }
}
