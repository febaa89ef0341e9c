using System.Collections.Generic;
using GzData;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CardTests : Scene
{
	Card deal(string name = "Card")
	{
		Card card = add<Card>(name);
		card.init(0, 3, 12);
		return card;
	}

	/// <summary>
	/// Child 0 is the front image and child 1 the back, as the sprite names asserted below show.
	/// </summary>
	static Image face(Card card, int child)
	{
		return card.transform.GetChild(child).GetComponent<Image>();
	}

	[Fact]
	public void facesFollowTheCardAndTheStyles()
	{
		Card ten = add<Card>("Ten");
		ten.init(1, 0, 10, true);
		Assert.Equal("cards/1/10_c", face(ten, 0).sprite.name);
		Assert.True(ten.getIsOpen());

		Card card = deal();
		Assert.Equal("cards/1/q_h", face(card, 0).sprite.name);
		Assert.Equal("cards/back_01", face(card, 1).sprite.name);
		Assert.False(card.getIsOpen());
		Assert.False(face(card, 0).gameObject.activeSelf);
		Assert.True(face(card, 1).gameObject.activeSelf);
		Assert.Equal(new Vector2(88f, 134f), ((RectTransform)card.transform).sizeDelta);

		GzCommon.CARD_FRONT_STYLE = 2;
		// setChangeStyle without an argument reloads only the front; the back changes once true is
		// passed.
		card.setChangeStyle();
		Assert.Equal("cards/2/q_h", face(card, 0).sprite.name);
		Assert.Equal("cards/back_01", face(card, 1).sprite.name);
		GzCommon.CARD_BACK_STYLE = 2;
		card.setChangeStyle(true);
		Assert.Equal("cards/back_02", face(card, 1).sprite.name);
	}

	[Fact]
	public void flipTurnsOverInNineFrames()
	{
		Card card = deal();
		card.setFlip();
		frames(8);
		// Eight frames in, the card is still turning and still closed; the ninth ends the flip,
		// opens it and leaves y at 180.
		Assert.True(card.getIsRunning());
		Assert.False(card.getIsOpen());
		frames(1);
		Assert.False(card.getIsRunning());
		Assert.True(card.getIsOpen());
		Assert.Equal(180f, card.transform.localRotation.eulerAngles.y);

		card.setFlip();
		frames(9);
		Assert.Equal(0f, card.transform.localRotation.eulerAngles.y);
	}

	[Fact]
	public void moveWaitsItsDelayThenReachesTheTarget()
	{
		Card card = deal();
		deal("Other");
		card.setMoveAction(new Vector3(100f, -50f, 0f), 0.5f, 0.25f);
		Assert.True(card.getIsRunning());
		frames(1);
		Assert.True(card.getIsRunning());
		// The card stays under Other through the first frame and moves to the front, index 1, on
		// the second.
		Assert.Equal(0, card.getSiblingIndex());
		frames(1);
		Assert.Equal(1, card.getSiblingIndex());
		frames(3);
		// From zero, (75, -37.5) is three quarters of the way to the target; the next frame lands
		// on it exactly.
		Assert.Equal(new Vector3(75f, -37.5f, 0f), card.getPosition());
		frames(1);
		Assert.Equal(new Vector3(100f, -50f, 0f), card.getPosition());
		Assert.False(card.getIsRunning());
	}

	[Fact]
	public void shakeSwingsAndSettlesAtItsStart()
	{
		Card card = deal();
		card.setWrongAction(1f);
		List<float> xs = new List<float>();
		for (int i = 0; i < 6; i++)
		{
			frames(1);
			xs.Add(card.getPosition().x);
		}
		// x swings 5 either side of its start for five frames and is back at 0 on the sixth.
		Assert.Equal(new[] { -5f, 5f, -5f, 5f, -5f, 0f }, xs);
		frames(2);
		Assert.Equal(Vector3.zero, card.getPosition());
		Assert.False(card.getIsRunning());
	}

	[Fact]
	public void pickedUpCardIsPutBackOrDropped()
	{
		Card card = deal();
		deal("Other");
		card.setPosition(new Vector3(10f, 20f, 0f));
		card.setSelect();
		Assert.Equal(new Vector3(1.2f, 1.2f, 1.2f), card.transform.localScale);
		card.bringToFront();
		card.setPosition(new Vector3(50f, 50f, 0f));
		Assert.Equal(1, card.getSiblingIndex());
		// setRestorePos puts back the position, scale and sibling index the card had before it was
		// picked up.
		card.setRestorePos();
		Assert.Equal(new Vector3(10f, 20f, 0f), card.getPosition());
		Assert.Equal(new Vector3(1f, 1f, 1f), card.transform.localScale);
		Assert.Equal(0, card.getSiblingIndex());
		Assert.False(card.getIsSelect());

		card.setSelect();
		// Passing true drops the card at the new place, ending the selection and resetting the
		// scale.
		card.setPosition(new Vector3(30f, 40f, 0f), true);
		Assert.Equal(new Vector3(30f, 40f, 0f), card.getPosition());
		Assert.False(card.getIsSelect());
		Assert.Equal(new Vector3(1f, 1f, 1f), card.transform.localScale);
		card.setSelect();
		card.setUnSelect();
		Assert.False(card.getIsSelect());
		Assert.Equal(new Vector3(1f, 1f, 1f), card.transform.localScale);
	}

	[Fact]
	public void undoTakesTheSavedStateAndResetClosesTheCard()
	{
		Card card = deal();
		deal("Other");
		card.setFlip();
		frames(3);
		card.setScale(new Vector3(1.2f, 1.2f, 1.2f));
		// Restoring mid-flip still leaves rotation zero and scale 1; originIndex becomes the
		// sibling index, and z, left unset, is 0.
		card.setRestoreHistory(new CardInfo { status = 2, slotNum = 3, col = 4, row = 5, isOpened = true, x = 1f, y = 2f, originIndex = 1 });
		Assert.Equal(new[] { 2, 3, 4, 5, 1 }, new[] { card.getStatus(), card.getSlotNum(), card.getColumn(), card.getRow(), card.getSiblingIndex() });
		Assert.True(card.getIsOpen());
		Assert.Equal(new Vector3(1f, 2f, 0f), card.getPosition());
		Assert.Equal(new Vector3(1f, 1f, 1f), card.transform.localScale);
		Assert.Equal(Vector3.zero, card.transform.rotation.eulerAngles);

		card.reset(new Vector3(7f, 8f, 0f));
		Assert.Equal(new[] { 1, -1, -1, -1 }, new[] { card.getStatus(), card.getSlotNum(), card.getColumn(), card.getRow() });
		Assert.False(card.getIsOpen());
		Assert.False(card.getIsRunning());
		Assert.Equal(new Vector3(7f, 8f, 0f), card.getPosition());

		// A reset drops a move that is still waiting out its delay.
		card.setMoveAction(new Vector3(100f, -50f, 0f), 0.5f, 0.25f);
		card.reset(new Vector3(7f, 8f, 0f));
		frames(4);
		Assert.False(card.getIsRunning());
		Assert.Equal(new Vector3(7f, 8f, 0f), card.getPosition());
		card.setFlip();
		frames(9);
		Assert.True(card.getIsOpen());
	}

	[Fact]
	public void bookkeepingTintAndDestroy()
	{
		Card card = deal();
		card.setMatrix(2, 5);
		Assert.Equal(2, card.getColumn());
		Assert.Equal(5, card.getRow());
		card.setStatus(4);
		// setStatus clears column and row to -1.
		Assert.Equal(new[] { 4, -1, -1 }, new[] { card.getStatus(), card.getColumn(), card.getRow() });
		card.setColor(new Color32(10, 20, 30, 255));
		Assert.Equal(new Color32(10, 20, 30, 255), (Color32)face(card, 0).color);
		Assert.Equal(new Color32(10, 20, 30, 255), (Color32)face(card, 1).color);
		card.destroy();
		// A destroyed card compares equal to null through the engine's Object operator, and the
		// canvas is left empty.
		Assert.True(card == null);
		Assert.Equal(0, canvas.transform.childCount);
	}
}
