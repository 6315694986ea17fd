using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class HomeTests : GameTest
{
	static void W (string s) { System.IO.File.AppendAllText("/tmp/home-explore.txt", s + "\n"); }
	static string P (Vector3 v) { return v.x.ToString("F3") + "," + v.y.ToString("F3") + "," + v.z.ToString("F4"); }

	[Fact]
	public void Explore ()
	{
		StartAfterTutorial();
		var hero = Get<HeroManager>().hero;
		W("hero " + P(hero.transform.position) + " " + hero.state);
		var area = Get<HomeFieldManager>().field.movableArea;
		W("area " + P(area.collider.bounds.min) + " " + P(area.collider.bounds.max));
		W("table " + P(Get<DishTable>().transform.localPosition) + " asset " + P(Resources.Load<GameObject>("Home FIelds/Classroom Field").GetComponent<HomeField>().dishTable.transform.localPosition) + " " + P(Get<HomeFieldManager>().field.dishTable.transform.localPosition));
		for (var tt = Get<DishTable>().dishHolders[0].transform; tt != null; tt = tt.parent) W(tt.name + " local " + P(tt.localPosition) + " world " + P(tt.position) + " ls " + P(tt.localScale));
		foreach (var h in Get<DishTable>().dishHolders) W(h.name + " " + P(h.transform.position));
		Get<Staff>().PutDish();
		Run("step");
		var dish = Get<DishTable>().dishHolders[0].dish;
		W("dish " + P(dish.transform.position) + " " + dish.calorieLabel.text + " " + dish.dishSprite.sprite.spriteName + " " + P(dish.dishSprite.sprite.GetComponent<Collider>().bounds.min));
		var p = dish.transform.position;
		foreach (var hit in Physics.RaycastAll(new Ray(new Vector3(p.x, p.y, 0), Vector3.forward))) W("hit " + hit.collider.name + " " + hit.distance);
		Run("tap " + p.x + " " + p.y);
		for (int i = 0; i < 30; i++) {
			Run("step 3");
			W(Time.time + " hero " + P(hero.transform.position) + " " + hero.state + " exp " + Models.Get<HeroModel>().totalExp + " " + Get<Staff>().speaker.textBalloon.label.text);
		}
	}
}
