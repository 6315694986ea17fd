using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class FieldItemsTests : GameTest
{
	readonly ITestOutputHelper output;
	public FieldItemsTests (ITestOutputHelper output) { this.output = output; }

	[Fact]
	public void Scratch ()
	{
		StartAfterTutorial();
		var gomi = Get<FieldItems>().NewGomi(Get<HomeScreen>().fieldManager.field.movableArea.transform, null);
		Run("wait 1");
		var p = gomi.sprite.transform.position;
		var ray = UICamera.list[0].camera.ScreenPointToRay(p);
		var o = "";
		foreach (var h in Physics.RaycastAll(ray)) o += h.collider.gameObject.name + "/" + h.collider.transform.parent?.name + " d=" + h.distance + " z=" + h.collider.bounds.min.z + "\n";
		output.WriteLine("pos " + p.x + "," + p.y + "," + p.z + "\n" + o);
	}
}
