using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemiesTests : GameTest
{
	static void W (string s) { System.IO.File.AppendAllText("/tmp/enemies-explore.txt", s + "\n"); }
	static EnemyMetadata Kind (string name) => Metadatas.GetMetadatas<EnemyMetadata>().First(m => m.name == name);
	void Tap (Enemy e) { var p = e.sprite.transform.position; Run("tap " + p.x + " " + p.y); }

	[Fact]
	public void Explore ()
	{
		StartAfterTutorial();
		var manager = Get<EnemyManager>();
		var a = manager.AddEnemy(Kind("Student"));
		var b = manager.AddEnemy(Kind("Crow"));
		Run("wait 3");
		W(Time.time + " a " + a.state + a.transform.position + " b " + b.state + b.transform.position);
		Tap(a); Tap(b);
		var hero = Get<HeroManager>().hero;
		W(Time.time + " a " + a.state + " b " + b.state + " hero " + hero.state + " reticle " + GameObject.Find("Reticle Effect(Clone)"));
		for (int i = 0; i < 60; i++) {
			Run("step");
			var root = Get<AppDialogs>().root;
			W(Time.time + " ts " + Time.timeScale + " hero " + hero.transform.position + " a " + (a ? a.state + a.transform.position + " " + a.speaker.textBalloon.gameObject.activeSelf + a.speaker.textBalloon.label.text : "gone") + " b " + (b ? b.state + b.transform.position : "gone") + " dialogs " + root.dialogCount);
			if (root.dialogCount > 0 && i % 10 == 9) Run("click UIRoot/Dialogs/Discover New Enemy Dialog/Close");
		}
	}
}
