/*
 * xUnit tests that build one component alone after TestScene.Reset and check a single result each.
 * A button must keep the images it was reset to across disable and enable. A random start must
 * pick a frame inside the range. A rotation must follow its speed over ten frames.
 */
using UnityEngine;
using Xunit;

/// <summary>The screens' small parts: a button's images, a texture animation and a rotating texture.</summary>
public class ScreenPartTests
{
	[Fact]
	public void AButtonKeepsTheUpperImageItWasResetTo()
	{
		TestScene.Reset();
		MyExButton button = ((GameObject)Object.Instantiate(Resources.Load("ButtonSub0", typeof(GameObject)))).GetComponent<MyExButton>();
		Texture2D normal = new Texture2D(), upper = new Texture2D();

		// Setting the button disabled and then enabled must not bring back the prefab's own
		// textures.
		button.ResetNormalImage(normal, upper);
		button.SetEnable(false);
		button.SetEnable(true);

		Assert.Same(normal, button.m_TexButton.texture);
		Assert.Same(upper, button.m_TexButtonUpper.texture);
	}

	[Fact]
	public void ARandomStartPicksAFrameInsideTheRange()
	{
		TestScene.Reset();
		Texture2D[] frames = { new Texture2D(), new Texture2D(), new Texture2D(), new Texture2D() };
		Renderer model = TestScene.Add<Renderer>("Model");
		// The fields are set while the object is inactive, so they are in place when it is
		// activated again below.
		model.gameObject.SetActive(false);
		MyTextureAnimate anim = model.gameObject.AddComponent<MyTextureAnimate>();
		anim.frames = frames;
		anim.m_bRandomStart = true;
		anim.m_StartFrame = 2;
		anim.m_FrameLength = 2;
		model.gameObject.SetActive(true);

		// Start frame 2 with length 2 covers frames 2 and 3 of the four.
		Assert.Contains(model.material.mainTexture, new Texture[] { frames[2], frames[3] });
	}

	[Fact]
	public void ARotatingTextureTurnsAtItsSpeed()
	{
		TestScene.Reset();
		DrawRotateTexture rotate = TestScene.Add<DrawRotateTexture>("Rotate", d =>
		{
			d.m_TextureImage = new Texture2D(64, 64);
			d.m_RotateSpeed = 90;
		});
		// Ten frames of 0.1 s at 90 degrees a second make 90 degrees, compared to 3 decimal
		// places.
		for (int i = 0; i < 10; i++)
		{
			EngineLoop.Frame(0.1f);
		}

		Assert.Equal(90.0f, rotate.m_RotateAngle, 3);
	}
}
