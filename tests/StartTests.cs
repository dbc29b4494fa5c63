/*
 * What every test class shares: the start booted on a fresh data folder before each test, the
 * engine reset and the folder removed after it, and typed commands.
 */
using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

public abstract class StartTests : IDisposable
{
	protected const string firstStart = "wait 410\nclick 400 240\nwait 1";
	protected string dir = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));

	protected StartTests()
	{
		Start.Boot(dir, null, 1);
	}

	public void Dispose()
	{
		Host.Reset();
		Directory.Delete(dir, true);
	}

	// runs the command lines (every pressed button must be there) and returns the screen after them
	protected static string run(string commands)
	{
		foreach (string line in commands.Split('\n'))
		{
			Assert.DoesNotContain("no button", Start.Run(line));
		}
		return Start.Screen();
	}

	protected static void until(Func<bool> done, int frames)
	{
		for (int i = 0; i < frames && !done(); i++) Host.Frame();
		Assert.True(done());
	}
}
