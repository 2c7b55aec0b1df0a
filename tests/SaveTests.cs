/*
 * Checks GameVar's save file across fresh starts: a first Fresh.Run saves, and a second over the
 * same folder builds GameVar again and must read the values back. A file written by
 * BinaryFormatter but holding another type must raise exactly one SerializationException and keep
 * the defaults, such as sound on.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SaveTests {

	[Fact]
	public void SettingsSurviveARestart() {
		string folder = Directory.CreateTempSubdirectory("minichase").FullName;
		Fresh.Run(() => {
			Engine.Build(() => new GameObject("GameVar").AddComponent<GameVar>());
			GameVar.SndActive = false;
			GameVar.MusicActive = false;
			GameVar.r_secs_int = 42;
			GameVar.achievements[3] = true;
			GameVar.Save();
		}, folder);
		Fresh.Run(() => {
			Engine.Build(() => new GameObject("GameVar").AddComponent<GameVar>());
			Assert.False(GameVar.SndActive);
			Assert.False(GameVar.MusicActive);
			Assert.Equal(42, GameVar.r_secs_int);
			Assert.True(GameVar.achievements[3]);
			// Only the saved index changes; the other achievements stay false.
			Assert.False(GameVar.achievements[2]);
		}, folder);
	}

	[Fact]
	public void ASaveFileHoldingAnotherTypeIsRefused() {
		Fresh.Run(() => {
			using (FileStream file = File.Create(Application.persistentDataPath + "/minichase.dat")) {
				new BinaryFormatter().Serialize(file, new System.Collections.Generic.List<string> { "not player data" });
			}
			Engine.Build(() => new GameObject("GameVar").AddComponent<GameVar>());
			Assert.IsType<SerializationException>(Assert.Single(Engine.errors));
			Assert.True(GameVar.SndActive);
		});
	}
}
