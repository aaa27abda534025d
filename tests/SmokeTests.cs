using UnityEngine;
using Xunit;

public class SplashTests {
	[Fact]
	public void SplashScalesTheLogoShowsLoadingThenLoadsTheStartScene() {
		Play.Start();
		Play.Run("wait 2.3");
		Assert.True(GameObject.Find("Logo").transform.localScale.x > 0.9f);
		Assert.True(Play.Drawn("\"Loading\""));
		Play.Run("wait 1");
		Assert.Equal("startScene", Application.loadedLevelName);
	}
}
