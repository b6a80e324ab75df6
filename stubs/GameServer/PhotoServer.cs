using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

/// <summary>
/// A stand-in for the photo server, not the real one. Over HTTP on 127.0.0.1 it keeps the body of
/// a POST under the request's path, and answers a GET of that path with what it keeps, or with
/// nothing when it keeps none or the md5 asked with is that copy's. Photos are kept in memory.
/// </summary>
public class PhotoServer
{
	private HttpListener m_Listener = new HttpListener();
	private Dictionary<string, byte[]> m_Photos = new Dictionary<string, byte[]>();

	public void Start(int nUploadPort, int nDownloadPort)
	{
		m_Listener.Prefixes.Add("http://127.0.0.1:" + nUploadPort + "/");
		if (nDownloadPort != nUploadPort)
		{
			m_Listener.Prefixes.Add("http://127.0.0.1:" + nDownloadPort + "/");
		}
		m_Listener.Start();
		Thread thread = new Thread(Serve);
		thread.IsBackground = true;
		thread.Start();
	}

	private void Serve()
	{
		while (m_Listener.IsListening)
		{
			HttpListenerContext context = m_Listener.GetContext();
			HttpListenerRequest request = context.Request;
			byte[] reply = new byte[0];
			byte[] photo;
			if (request.HttpMethod == "POST")
			{
				MemoryStream body = new MemoryStream();
				request.InputStream.CopyTo(body);
				m_Photos[request.Url.AbsolutePath] = body.ToArray();
			}
			else if (m_Photos.TryGetValue(request.Url.AbsolutePath, out photo) && XQMD5.GetByteMd5String(photo) != request.QueryString["md5"])
			{
				reply = photo;
			}
			context.Response.ContentLength64 = reply.Length;
			context.Response.OutputStream.Write(reply, 0, reply.Length);
			context.Response.Close();
		}
	}
}
