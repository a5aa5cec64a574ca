/*
 * Checks the room's visual feedback after a packed pair. It covers the chain beam, the score
 * popup's flash, its pause and flight toward the score target, and the box-score label's pop. It
 * also checks the viewport camera's layout and the shrink particles' sorting layer.
 */
using UnityEngine;
using Xunit;

public class EffectsTests
{
	[Fact]
	public void ScorePopupsFlashFlyToTheBoxScoreAndPopIt()
	{
		Play.Room();
		GameObject[] pair = Play.PackPair();
		Play.Run("wait 0.3");
		LineRenderer beam = pair[0].transform.FindChild("BeamEffect(Clone)").GetComponent<LineRenderer>();
		Assert.Equal(8, beam.positions.Length);
		Play.Run("press GameManager CloseBox", "wait 1.1");
		GameObject popup = Play.Find("ScorePopup(Clone)");
		SpriteRenderer outline = popup.transform.FindChild("+(Clone)").FindChild("1_outline").GetComponent<SpriteRenderer>();
		Color flash = outline.color;
		Vector3 start = popup.transform.position;
		Play.Run("wait 0.2");
		Assert.NotEqual(flash, outline.color);
		// For its first 0.2 s the popup is expected to flash in place, changing colour without
		// moving.
		Assert.True(start == popup.transform.position);
		Play.Run("wait 0.8");
		Vector3 target = GameObject.FindGameObjectWithTag("ScoreTarget").transform.position;
		Assert.True(Vector3.Distance(popup.transform.position, target) < Vector3.Distance(start, target));
		float largest = 0;
		// Forty steps of 0.016 s span 0.64 s, in which the label's largest x scale is kept; by the
		// end the popup must be destroyed, which Unity's overloaded == reports as null.
		for (int frame = 0; frame < 40; frame++)
		{
			Play.Run("wait 0.016");
			largest = System.Math.Max(largest, Play.Find("BoxScoreLabel").transform.localScale.x);
		}
		Assert.True(popup == null);
		Assert.InRange(largest, 1.3f, 1.5f);
	}

	[Fact]
	public void ViewportCameraAndParticleLayerFollowTheirSettings()
	{
		Play.Room();
		Camera viewport = Play.Get<Camera>("UICamera");
		Assert.Equal(0.6f, viewport.rect.y, 3);
		Assert.Equal(0.35f, viewport.rect.height, 3);
		Assert.Equal(0.35f, viewport.orthographicSize, 3);
		MouseBody.setPowerupParticles(true, PowerUpType.Shrinker);
		Play.Run("wait 0.1");
		Renderer particles = Play.Get<ParticleSystem>("ShrinkParticles").renderer;
		Assert.Equal("Foreground", particles.sortingLayerName);
		Assert.Equal(40, particles.sortingOrder);
	}
}
