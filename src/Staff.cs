using UnityEngine;

/// <summary>
/// Registered with Linker. The staff member idles and walks in its area (its StateManager starts in
/// "Idle"), speaks a voice of its metadata for each event of the home screen, and refills the dishes.
/// </summary>
public class Staff : Character, IAnimatable
{
	public StaffMetadata metadata;
	public StateManager stateManager;
	public CharacterAnimator animator;
	public CharacterSpeaker speaker;

	public void PlayAnimation (string animationName)
	{
		animator.PlayAnimation(animationName, animationName == "Walk", 1f);
	}

	/// <summary>
	/// Idle and Walk take turns.
	/// </summary>
	protected override void OnCharacterMessage (string message)
	{
		if (message == "idle_complete") {
			stateManager.ChangeState("Walk");
		} else {
			stateManager.ChangeState("Idle");
		}
	}

	public void HearHeroOpinion ()
	{
		Speak("hero_opinion");
	}

	public void Frighten ()
	{
		Speak("frighten");
	}

	public void NotifyEatDish ()
	{
		Speak("hero_eat_dish");
	}

	public void NotifyHeroExit ()
	{
		Speak("hero_exit");
	}

	public void NotifyHeroEnter ()
	{
		Speak("hero_enter");
	}

	/// <summary>
	/// Cooks a new dish in an empty holder; when every holder is full, the lowest-rank dish is
	/// upgraded instead.
	/// </summary>
	public void PutDish ()
	{
		var dishTable = Linker.Get<DishTable>();
		var holder = dishTable.SelectEmptyDishHolder();
		if (holder != null) {
			dishTable.Cook(holder).PlayPutAnimation();
		} else {
			dishTable.SelectLowRankDishHolder().dish.Upgrade();
		}
		Speak("put_dish");
	}

	void Speak (string scene)
	{
		speaker.Speak(metadata.FindVoice(scene));
	}
}
