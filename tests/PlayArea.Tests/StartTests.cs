/*
 * Runs the shell session quoted in the README through Program.Run with one extra unknown command
 * appended. It then checks that each input line produced exactly one status line, that the extra
 * command reported an error, that the car gained speed, and that the fuel timer fell below its
 * start.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : PlayTest
{
	[Fact]
	public void ReadmeSessionDrivesTheCarAndBurnsFuel()
	{
		string folder = AppContext.BaseDirectory;
		// Walks up from the test binary's folder until a README.md is found.
		while (!File.Exists(Path.Combine(folder, "README.md")))
			folder = Path.GetDirectoryName(folder);
		string[] readme = File.ReadAllLines(Path.Combine(folder, "README.md"));
		// Keeps the lines after the first line ending in the heredoc marker, up to the closing EOF
		// line.
		string[] session = readme.SkipWhile(line => !line.EndsWith("<<'EOF'")).Skip(1).TakeWhile(line => line != "EOF").ToArray();
		StringWriter output = new StringWriter();

		// The appended "bogus" command is why the expected status count is the session length plus
		// one.
		PlayAreaScene scene = Program.Run(new StringReader(string.Join("\n", session) + "\nbogus\n"), output);

		string[] status = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
		Assert.Equal(session.Length + 1, status.Length);
		Assert.Equal("error: unknown command bogus", status.Last());
		Assert.True(scene.Cam.PlayerF.GetComponent<DriveMe>().speed > 0);
		Assert.True(scene.Hud.TimeS < PlayAreaScene.Fuel);
	}
}
