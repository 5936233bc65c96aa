/*
 * For each test the whole game starts from dataPath through the Commands console. The tests then
 * drive Popup.comp: they queue popups, tap their buttons with the same "tap x y" command a
 * player's input takes, and step frames until a state is reached.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Xunit;

// Popup's own state machine, as Example.Update drives it every frame in the Main scene.
public class PopupTests : GameTest
{
	public PopupTests()
	{
		Commands.Start(dataPath);
	}

	// A player's tap on the middle of the control.
	static void Tap(NuiControl control)
	{
		NuiControlRenderer r = control.controlRenderer;
		// The renderer's offset is the transformed empty rect. The touch box centre goes from
		// renderer units, whose half extent is half the ortho size, to pixels with the origin at
		// the bottom-left.
		Rect offset = NuiHelper.TransformTouchBoxRect(new Rect(), r);
		Vector2 half = NuiHelper.OrthoSize(r) * 0.5f;
		Rect box = control.touchBox;
		Vector2 c = new Vector2(box.x + box.width / 2f, box.y + box.height / 2f);
		float x = ((c.x + offset.x) / half.x + 1f) / 2f * Screen.width;
		float y = ((c.y + offset.y) / half.y + 1f) / 2f * Screen.height;
		// The invariant culture keeps a dot as the decimal sign, so the command splits into
		// exactly three words on any machine.
		Commands.Run(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", x, y));
	}

	[Fact]
	public void QueuedPopupOpensAtStartAndClosesOnItsXButton()
	{
		Popup.comp.QueueAPopup(Popup.popupid.SHUFFLE);
		// One frame takes the popup from the queue: slot 0 becomes NONE, and the popup waits in
		// PRESTART with its container still hidden.
		Engine.Frame();
		Assert.True(Popup.comp.doingPopup);
		Assert.Equal(Popup.popupstatus.PRESTART, Popup.comp.popupStatus);
		Assert.True(Popup.comp.popupContainer.hidden);
		Assert.Equal(Popup.popupid.NONE, Popup.popupQueue[0]);

		WaitFor(Popup.popupid.SHUFFLE);
		Assert.False(Popup.comp.popupContainer.hidden);
		Assert.False(Popup.comp.popupTitle.hidden);
		Assert.False(Popup.comp.popupButton[0].hidden);
		// This popup shows one button and the X, but no back button.
		Assert.True(Popup.comp.popupButton[1].hidden);
		Assert.True(Popup.comp.backButton.hidden);
		Assert.False(Popup.comp.xButton.hidden);

		Tap(Popup.comp.xButton);
		RunUntil(() => !Popup.comp.doingPopup);
		Assert.True(Popup.comp.popupContainer.hidden);
		Assert.Equal(Popup.popupstatus.START, Popup.comp.popupStatus);
	}

	[Fact]
	public void BackOnAScreenReachedFromAMenuReturnsToThatMenu()
	{
		Popup.comp.QueueAPopup(Popup.popupid.MAIN_GAME_PAUSE);
		WaitFor(Popup.popupid.MAIN_GAME_PAUSE);
		Assert.True(Popup.comp.backButton.hidden);

		Tap(Popup.comp.popupButton[1]);
		WaitFor(Popup.popupid.PROFILE_MENU);
		// popupMenuArrayIndex counts menu levels: 1 inside the profile menu, back to 0 on the
		// pause menu.
		Assert.Equal(1, Popup.comp.popupMenuArrayIndex);
		Assert.False(Popup.comp.backButton.hidden);

		Tap(Popup.comp.backButton);
		WaitFor(Popup.popupid.MAIN_GAME_PAUSE);
		Assert.Equal(0, Popup.comp.popupMenuArrayIndex);
		Assert.True(Popup.comp.backButton.hidden);
		Assert.True(Popup.comp.doingPopup);
		Assert.False(Popup.comp.popupButton[0].hidden);

		// The device's back key does the same while the back button shows.
		Tap(Popup.comp.popupButton[1]);
		WaitFor(Popup.popupid.PROFILE_MENU);
		Commands.Run("key escape");
		WaitFor(Popup.popupid.MAIN_GAME_PAUSE);
		Assert.True(Popup.comp.doingPopup);
	}

	[Fact]
	public void DisabledButtonsComeBackAfterThePopup()
	{
		// While the popup shows, these board controls are disabled; closing it gives them back.
		NuiControl[] board = { Info.comp.pauseButton, Grid.comp.shufflebutton, Grid.comp.navButtonsContainer, Grid.comp.gridtouch };
		foreach (NuiControl c in board)
			Assert.False(c.disabled);

		Popup.comp.QueueAPopup(Popup.popupid.UNDO);
		WaitFor(Popup.popupid.UNDO);
		foreach (NuiControl c in board)
			Assert.True(c.disabled);

		// With no back button showing, the device's back key closes the popup like its X button.
		Commands.Run("key escape");
		RunUntil(() => !Popup.comp.doingPopup);
		foreach (NuiControl c in board)
			Assert.False(c.disabled);
	}
}
