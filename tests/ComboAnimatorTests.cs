/*
 * Sends onCompleteComboAnimation to a ComboAnimator and expects its object deactivated and
 * "complete" printed; Console.Out is swapped for a StringWriter and put back in finally.
 */
using System;
using System.IO;
using Xunit;

public class ComboAnimatorTests : Scene
{
	[Fact]
	public void completeEventHidesTheObjectAndLogs()
	{
		ComboAnimator combo = add<ComboAnimator>("Combo");
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try
		{
			combo.gameObject.SendMessage("onCompleteComboAnimation");
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.False(combo.gameObject.activeSelf);
		Assert.Equal("complete", output.ToString().Trim());
	}
}
