/*
 * Steps a victory banner frame by frame to check that it takes its sprite name, falls from 400
 * above its set position back down to it, then destroys itself.
 */
using UnityEngine;
using Xunit;

// The engine stand-in is one static scene: these in-process tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EffectTests
{
	[Fact]
	public void BannerSpriteFallsInThenFadesOutAndDestroysItself()
	{
		GameObject go = new GameObject("victory");
		go.AddComponent<UISprite>();
		SpriteUpInDownOut1 banner = go.AddComponent<SpriteUpInDownOut1>();
		banner.SpriteName = "victory";
		go.transform.localPosition = new Vector3(0, 100, 0);
		Engine.Step();
		UISprite sprite = go.GetComponent<UISprite>();
		Assert.Equal("victory", sprite.spriteName);
		Assert.Equal(500f, go.transform.localPosition.y, 1);
		Engine.Run(30);
		Assert.Equal(100f, go.transform.localPosition.y, 1);
		Assert.True(go != null);
		Engine.Run(120);
		// A destroyed GameObject compares equal to null, so this shows the banner removed itself
		// within 120 more frames.
		Assert.True(go == null);
	}
}
