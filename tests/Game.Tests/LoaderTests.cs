/*
 * Checks that a Loader keeps its spinner child hidden for a while after setAfterTimeShow, then
 * shows it, and that setLoaderHide deactivates the loader.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class LoaderTests : EngineTest
	{
		[Fact]
		public void SpinnerShowsOnlyAfterOneAndAHalfSecondsAndHidesWithTheLoader()
		{
			var loader = Spawn<Loader>();
			loader.loaderObj = new GameObject("spinner");
			loader.loaderObj.transform.SetParent(loader.transform);

			loader.setAfterTimeShow();
			// The two steps bracket the delay: the spinner is still hidden at 1.4 s and shown by
			// 1.6 s.
			EnginePlayer.RunFor(1.4f);
			Assert.False(loader.loaderObj.activeSelf);
			EnginePlayer.RunFor(0.2f);
			Assert.True(loader.loaderObj.activeSelf);

			loader.setLoaderHide();
			Assert.False(loader.gameObject.activeSelf);
			Assert.False(loader.isloading);
		}
	}
}
