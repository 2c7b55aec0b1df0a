/*
 * Replays the play.txt script from beside the test assembly in two halves, checking that the first
 * half ends on the Busted screen and that the second half, from Retry on, returns to play.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HostTests {

	[Fact]
	public void PlayTxtReachesBustedAndRetryPlaysAgain() {
		Fresh.Run(() => {
			string script = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "play.txt"));
			// IndexOf finds the first Retry click, which splits the script in two. A script
			// without one gives -1, and Substring then throws.
			int retry = script.IndexOf("call ButtonsCtrl ClickRetry");
			Host.Start();
			Fresh.Play(script.Substring(0, retry));
			Assert.True(GameObject.Find("Busted").activeInHierarchy);
			Assert.False(GameObject.Find("VideoReward"));
			string shown = PlayerController.CurrentPlayer.GetComponent<PlayerController>().timerGUI.text;
			Assert.Equal(shown, GameObject.Find("Time").GetComponent<Text>().text);
			Assert.Contains("[Busted]", Host.Screen());
			Fresh.Play(script.Substring(retry));
			Assert.Equal("", GameVar.gameStatus);
			Assert.Contains("[HUD]", Host.Screen());
			Assert.False(GameObject.Find("Busted"));
		});
	}
}
