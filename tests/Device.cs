/*
 * Starts one stores server for all tests on a port the system picks, and points http_proxy at it
 * before each phone launches. Parallel runs are turned off.
 */
using System;
using System.IO;
using Stubs;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace MelvoNia.Tests
{
	static class Device
	{
		static readonly int port = StoresServer.Start (Path.Combine (AppContext.BaseDirectory, "test-stores.xml"), 0);

		public static Phone Launch ()
		{
			Environment.SetEnvironmentVariable ("http_proxy", "http://127.0.0.1:" + port);
			return new Phone ();
		}
	}
}
