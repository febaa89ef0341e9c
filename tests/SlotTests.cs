/*
 * Builds Slot objects by type through init(type, 0) and checks the sprites on each slot and on its
 * first child. Also checks the Vegas flip counter, which is a GzTextLabel child whose text
 * counter() reads. The counter depends on GzCommon.isVegas and is3Card when the slot is built, and
 * on later setVegas calls. Only the stack slot is expected to show the counter.
 */
using GzData;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SlotTests : Scene
{
	Slot slot(Slot.SLOT_TAG type)
	{
		Slot slot = add<Slot>(type.ToString());
		slot.init((int)type, 0);
		return slot;
	}

	static string sprite(Component node)
	{
		Sprite sprite = node.GetComponent<Image>().sprite;
		return sprite ? sprite.name : null;
	}

	static string counter(Slot slot)
	{
		GzTextLabel label = slot.GetComponentInChildren<GzTextLabel>();
		// Gives null when the slot has no label child, which is how tests check that no counter is
		// shown.
		return label ? label.getText() : null;
	}

	[Fact]
	public void eachTypeShowsItsArt()
	{
		Slot stack = slot(Slot.SLOT_TAG.STACK), top = slot(Slot.SLOT_TAG.SLOT_TOP), bottom = slot(Slot.SLOT_TAG.SLOT_BOTTOM);
		Assert.Equal(new[] { "common/cardb_top", "common/card_reset" }, new[] { sprite(stack), sprite(stack.transform.GetChild(0)) });
		Assert.Equal("Shadow", stack.transform.GetChild(0).name);
		Assert.Equal(new[] { "common/cardb_top", "common/card_a" }, new[] { sprite(top), sprite(top.transform.GetChild(0)) });
		// The bottom slot's first child has no sprite.
		Assert.Equal(new[] { "common/cardb_bot", null }, new[] { sprite(bottom), sprite(bottom.transform.GetChild(0)) });
		Assert.Equal(new Vector2(96f, 141f), ((RectTransform)bottom.transform).sizeDelta);
	}

	[Fact]
	public void vegasCounterCountsFlipsOnTheStackAlone()
	{
		GzCommon.isVegas = true;
		GzCommon.is3Card = true;
		Slot stack = slot(Slot.SLOT_TAG.STACK);
		Transform shadow = stack.transform.GetChild(0);
		// With Vegas and three-card play set before init, a new stack starts at 2 more flips.
		Assert.Equal("2 MORE\n\n\n\nFLIPS", counter(stack));
		stack.setVegas(true, 1);
		Assert.Equal("1 MORE\n\n\n\nFLIPS", counter(stack));
		stack.setVegas(true, 0);
		// At zero flips the text changes to "OUT OF" and the Shadow child's sprite becomes
		// card_empty.
		Assert.Equal("OUT OF\n\n\n\nFLIPS", counter(stack));
		Assert.Equal("common/card_empty", sprite(shadow));
		// Turning Vegas off removes the counter and puts back the reset sprite.
		stack.setVegas(false, 0);
		Assert.Null(counter(stack));
		Assert.Equal("common/card_reset", sprite(shadow));
		stack.setVegas(true, 3);
		Assert.Equal("3 MORE\n\n\n\nFLIPS", counter(stack));

		Slot top = slot(Slot.SLOT_TAG.SLOT_TOP);
		top.setVegas(true, 1);
		Assert.Null(counter(top));
		GzCommon.is3Card = false;
		// With three-card play off, a new stack starts at 0 more flips.
		Assert.Equal("0 MORE\n\n\n\nFLIPS", counter(slot(Slot.SLOT_TAG.STACK)));
	}
}
