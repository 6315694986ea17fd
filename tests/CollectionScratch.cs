using System.Linq;
using UnityEngine;
using Xunit;

public class CollectionScratch : GameTest
{
	[Fact]
	public void Dump ()
	{
		StartAfterTutorial();
		var o = Run("click UIRoot/Menu(Clone)/Collection", "step 3", "click UIRoot/Screen Root/Collection/Collection(Clone)/Tabs/Hero Tab");
		foreach (var item in Program.Find("UIRoot/Screen Root/Collection/Collection(Clone)/Scroll View/Grid").GetComponentsInChildren<CollectionGridItem>()) {
		var p = item.transform.position;
		o += item.name + " " + p.x + " " + p.y + " " + p.z + " " + item.transform.localPosition + "\n";
		}
		o += Run("show");
		System.IO.File.WriteAllText("/tmp/scratch/out.txt", o + "\n-----\n" + log);
	}
}
