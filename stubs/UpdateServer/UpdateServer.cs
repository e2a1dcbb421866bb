// Stand-in for the game's version server: on 127.0.0.1 at the port it is given, it answers every
// request with the newest version number it was started with, and prints each request it gets.
// dotnet run --project stubs/UpdateServer -- <port> <version>
using System;
using System.IO;
using System.Net;
using System.Text;

public class UpdateServer
{
	public static void Main(string[] args)
	{
		Start(int.Parse(args[0]), args[1], Console.Out);
		Console.WriteLine("version server on 127.0.0.1:" + args[0] + " answering " + args[1]);
		System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
	}

	public static HttpListener Start(int port, string version, TextWriter log)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		listener.BeginGetContext(Answer, Tuple.Create(listener, version, log));
		return listener;
	}

	static void Answer(IAsyncResult result)
	{
		var state = (Tuple<HttpListener, string, TextWriter>)result.AsyncState;
		if (!state.Item1.IsListening) return;
		HttpListenerContext context = state.Item1.EndGetContext(result);
		state.Item1.BeginGetContext(Answer, state);
		using (StreamReader body = new StreamReader(context.Request.InputStream))
			lock (state.Item3) state.Item3.WriteLine("request " + context.Request.Url.AbsolutePath + " " + body.ReadToEnd());
		byte[] answer = Encoding.UTF8.GetBytes(state.Item2);
		context.Response.OutputStream.Write(answer, 0, answer.Length);
		context.Response.Close();
	}
}
