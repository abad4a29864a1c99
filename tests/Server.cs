// The game's servers for the tests: one server stand-in for the run, with the process's HTTP proxy pointed at it.
public static class Server
{
	/// <summary>
	/// Built on first use of Server and shared by every test; Fresh only clears its request log.
	/// </summary>
	public static readonly GameServer Instance = Start();

	static GameServer Start()
	{
		var server = new GameServer();
		server.UseAsProxy();
		return server;
	}

	// a fresh server: no requests recorded yet
	public static GameServer Fresh()
	{
		lock (Instance.Requests) Instance.Requests.Clear();
		return Instance;
	}
}
