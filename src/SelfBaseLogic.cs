using UnityEngine;

using System;

/// <summary>
/// Shared time rules of the map, kitchen and shop logic: catching up elapsed time across the
/// current move's window, and rescaling a remaining time when its speed factor changes. The
/// factor of a timer is 1 - cat reduction - move reduction, never below 0.1 (the move reduction
/// only counts while moving), as SelfMapLogic.GetTimeFull, SelfProcLogic.GetRecipeTime and
/// SelfShopLogic.GetSellTime apply it when the timer is made.
/// </summary>
public class SelfBaseLogic {

	/// <summary>
	/// Takes count whole seconds off an area's timers; isMoving tells whether those seconds lie
	/// in the move window.
	/// </summary>
	public delegate void NextDelegate(int count, bool isMoving);

	/// <summary>
	/// An area's cat reduction and its move reduction (read from the current move's data).
	/// </summary>
	public delegate void ProbabilityDelegate(out float nekoP, out float moveP);

	private const float MIN_FACTOR = 0.1f;


	/// <summary>
	/// Splits [last, cur) at the current move's StartTime and FinishTime and calls next for each
	/// part, in time order: before the move (not moving), during it (moving), after it (not
	/// moving). Parts that do not lie in [last, cur) are skipped. Whole seconds are counted from
	/// last with the cut points rounded to the nearest second, so the parts always add up to the
	/// whole interval; a short part can get 0 seconds and is still called so the area switches
	/// state.
	/// </summary>
	public static void NextSeconds(DateTime last, DateTime cur, NextDelegate next) {

		if (cur <= last) {
			return;
		}

		DateTime start = Clamp(SelfMoveLogic.Moving.StartTime, last, cur);
		DateTime finish = Clamp(SelfMoveLogic.Moving.FinishTime, start, cur);

		int total = SecondsFrom(last, cur);
		int startSecond = SecondsFrom(last, start);
		int finishSecond = SecondsFrom(last, finish);

		if (start > last) {
			next(startSecond, false);
		}
		if (finish > start) {
			next(finishSecond - startSecond, true);
		}
		if (cur > finish) {
			next(total - finishSecond, false);
		}
	}


	/// <summary>
	/// A remaining time made at normal speed, rescaled to moving speed: time * movingFactor /
	/// normalFactor, e.g. 100 s with cat 0.2 and move 0.2 gives 100 * 0.6 / 0.8 = 75 s.
	/// </summary>
	public static int NormalToMoving(int time, ProbabilityDelegate getProbability) {

		float nekoP;
		float moveP;
		getProbability(out nekoP, out moveP);
		return Rescale(time, Factor(nekoP, 0f), Factor(nekoP, moveP));
	}


	/// <summary>
	/// The reverse of NormalToMoving: time * normalFactor / movingFactor.
	/// </summary>
	public static int MovingToNormal(int time, ProbabilityDelegate getProbability) {

		float nekoP;
		float moveP;
		getProbability(out nekoP, out moveP);
		return Rescale(time, Factor(nekoP, moveP), Factor(nekoP, 0f));
	}


	/// <summary>
	/// A remaining time rescaled from the current cat reduction (read through getProbability,
	/// so call it before the level rises) to newNekoP; the move reduction stays in both factors
	/// while moving.
	/// </summary>
	public static int ToNekoLevelUp(int time, float newNekoP, ProbabilityDelegate getProbability) {

		float nekoP;
		float moveP;
		getProbability(out nekoP, out moveP);
		if (!SelfMoveLogic.IsMovingNow()) {
			moveP = 0f;
		}
		return Rescale(time, Factor(nekoP, moveP), Factor(newNekoP, moveP));
	}


	// hệ số tốc độ: 1 - cat - move, ít nhất 0.1
	private static float Factor(float nekoP, float moveP) {

		float p = 1f - nekoP - moveP;
		if (p < MIN_FACTOR) {
			p = MIN_FACTOR;
		}
		return p;
	}


	private static int Rescale(int time, float fromFactor, float toFactor) {
		return Mathf.RoundToInt(time * toFactor / fromFactor);
	}


	private static DateTime Clamp(DateTime t, DateTime min, DateTime max) {

		if (t < min) {
			return min;
		}
		if (t > max) {
			return max;
		}
		return t;
	}


	private static int SecondsFrom(DateTime last, DateTime t) {
		return (int)Math.Round((t - last).TotalSeconds, MidpointRounding.AwayFromZero);
	}
}
