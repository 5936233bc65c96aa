/*
 * Every test gets fresh objects, since xUnit runs the constructor for each test. There are two
 * renderers, one with a texture atlas and one with a font sheet, each on its own orthographic
 * camera of half-height 512, and a NuiRoot. Tests hang controls under the root, push a finger
 * through Engine.Touch one phase per frame, then check events and values.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class NuiTests : GameTest
{
	NuiControlRenderer blend, font;
	NuiRoot root;

	public NuiTests()
	{
		blend = Renderer("popupBlend", false);
		font = Renderer("popupFont", true);
		root = new GameObject("root").AddComponent<NuiRoot>();
	}

	static NuiControlRenderer Renderer(string name, bool isFont)
	{
		GameObject cameraObject = new GameObject(name + "Camera");
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 512;
		NuiCompositeTextureAsset asset;
		if (isFont)
			asset = Engine.CreateAsset<NuiFontSheetAsset>(a => { a.m_LoadFromResources = true; a.m_MaterialResource = "Nui/" + name; a.m_TextAssetResource = "Nui/" + name + ".fontsheet"; });
		else
			asset = Engine.CreateAsset<NuiTextureAtlasAsset>(a => { a.m_LoadFromResources = true; a.m_MaterialResource = "Nui/" + name; a.m_TextAssetResource = "Nui/" + name + ".atlas"; });
		GameObject go = new GameObject(name);
		// Kept inactive while the asset and camera are assigned: a component added to an inactive
		// object runs Awake and OnEnable only once the object is activated, so they find both
		// already set.
		go.SetActive(false);
		NuiControlRenderer renderer = go.AddComponent<NuiControlRenderer>();
		renderer.compoundTexture = asset;
		renderer.m_RenderingCamera = cameraObject.AddComponent<NuiCamera>();
		go.SetActive(true);
		return renderer;
	}

	// Renderer units (1024 high, origin at the centre) to pixels (origin bottom-left).
	static Vector2 Pixels(float x, float y)
	{
		// For a 1024x768 screen, x = 110 gives (110 / 682.67 + 1) / 2 * 1024 = 594.5, and y = 40
		// gives (40 / 512 + 1) / 2 * 768 = 414.
		return new Vector2((x / (512f * Screen.width / Screen.height) + 1) / 2 * Screen.width, (y / 512f + 1) / 2 * Screen.height);
	}

	static void Touch(Vector2 from, Vector2 to)
	{
		// Each phase gets its own frame, so the input code sees Began, Moved and Ended as separate
		// updates of touch 1.
		Engine.Touch(1, from, TouchPhase.Began);
		Engine.Frame();
		Engine.Touch(1, to, TouchPhase.Moved);
		Engine.Frame();
		Engine.Touch(1, to, TouchPhase.Ended);
		Engine.Frame();
	}

	[Fact]
	public void ButtonRaisesTouchEndedOnlyWhenItTakesTouches()
	{
		NuiContainer box = NuiContainer.Create("box", new Vector2(100, 50));
		box.parent = root;
		NuiButton button = NuiButton.Create("close", blend, new Vector2(0, 0), "Button_Close_An.png", "Button_Close_Ap.png", 4);
		button.parent = box;
		int ended = 0;
		button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) { ended++; };
		// (110, 40) falls on the button inside the box at (100, 50); (300, 40) falls off it.
		Vector2 on = Pixels(110, 40), off = Pixels(300, 40);

		Touch(on, on);
		Assert.Equal(1, ended);
		// A touch that ends off the button, or begins off it, raises nothing: it must begin and
		// end on the button.
		Touch(on, off);
		Touch(off, on);
		Assert.Equal(1, ended);

		// Hidden, locked, disabled, and a hidden ancestor each block the event on their own. Each
		// flag is cleared before the next is tried.
		button.hidden = true;
		Touch(on, on);
		button.hidden = false;
		button.locked = true;
		Touch(on, on);
		button.locked = false;
		button.disabled = true;
		Touch(on, on);
		button.disabled = false;
		box.hiddenRecursive = true;
		Touch(on, on);
		Assert.Equal(1, ended);

		box.hiddenRecursive = false;
		Touch(on, on);
		Assert.Equal(2, ended);
	}

	[Fact]
	public void ARendererHasNoSheetOfTheOtherKind()
	{
		Assert.Null(font.textureAtlas);
		Assert.Null(blend.fontSheet);
	}

	[Fact]
	public void DraggingTheSliderChangesItsValue()
	{
		NuiSlider slider = NuiSlider.Create("slider", blend, new Vector2(0, -200), Nui.Orientation.Horizontal, 400, "Slider_VolumeButton_An.png", "Slider_VolumeButton_Ap.png", 5);
		slider.parent = root;
		// The slider is 400 units long and centred at x = 0, so 0.5 puts the knob at 0. Dragging
		// it 100 units adds 100 / 400 = 0.25, giving 0.75.
		slider.currentValue = 0.5f;
		float reported = -1;
		slider.onValueChanged += delegate(NuiSlider sender) { reported = sender.currentValue; };

		Touch(Pixels(0, -200), Pixels(100, -200));
		Assert.Equal(0.75f, slider.currentValue, 3);
		Assert.Equal(slider.currentValue, reported);

		// This drag starts at 300, past the slider's end at 200, so it misses the knob and the
		// value stays put.
		Touch(Pixels(300, -200), Pixels(400, -200));
		Assert.Equal(0.75f, slider.currentValue, 3);
	}

	[Fact]
	public void FlowingTextBreaksLinesAtItsWidth()
	{
		NuiFlowingText text = NuiFlowingText.Create("t", font, Vector2.zero, 300, "the quick brown fox jumps over the lazy dog", 0.5f, Color.white, 3);
		List<string> lines = text.Lines();
		Assert.True(lines.Count > 1);
		// Joining the lines with single spaces gives back the text, so lines break only at spaces
		// and the breaking space is dropped.
		Assert.Equal(text.text, string.Join(" ", lines));
		foreach (string line in lines)
		{
			float width = 0;
			foreach (char c in line)
				width += font.fontSheet.GetGlyph(c).frame.width * 0.5f;
			Assert.True(width <= 300);
		}
		// Widening the text reflows it, so Lines reads the current width.
		text.width = 10000;
		Assert.Single(text.Lines());
	}
}
