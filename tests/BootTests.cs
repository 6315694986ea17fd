using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void NewSaveStartsThePrologue ()
	{
		Start();
		Run("step 3", "wait 2");
		Assert.False(Models.Get<LockedModel>().IsLocked("character/Hero Student"));
		Assert.Equal("Prologue", Get<ScreenRoot>().stateManager.currentStateName);
	}
}
