// Stand-in for the ranking service (no ranking server here): keeps this player's name, avatar path and score in memory and answers on the next frame, as a server would.
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class RankingManager : MonoBehaviour
{
	// The gift givers are the preset avatars of the data folder, avatar1.png to avatar10.png.
	private const int GIVER_COUNT = 10;

	public static RankingManager instance;

	private static string m_Name = string.Empty;
	private static string m_Icon = string.Empty;
	private static int m_LastGiver;

	void Awake()
	{
		instance = this;
	}

	public void Request()
	{
		Request(null, null);
	}

	public void Request(Action<MM.RankingData> onSuccess, Action<string> onError)
	{
		MM.RankingData data = new MM.RankingData();
		data.result = new MM.RankingResult();
		if (m_Name != string.Empty || m_Icon != string.Empty) {
			data.result.self_order = new MM.Order();
			data.result.self_order.name = m_Name;
			data.result.self_order.icon = m_Icon;
			data.result.self_order.score = SSSendScore.Instance.Score;
		}
		Answer(onSuccess, data);
	}

	// The next gift giver: the preset avatars in turn.
	public void RequestARandomUser(Action<MM.Order> onSuccess)
	{
		m_LastGiver = m_LastGiver % GIVER_COUNT + 1;
		MM.Order order = new MM.Order();
		order.name = "Player " + m_LastGiver;
		order.icon = Path.Combine(Application.streamingAssetsPath, "avatar" + m_LastGiver + ".png");
		Answer(onSuccess, order);
	}

	public static void UpdateUsername(string name, Action<string> onDone)
	{
		m_Name = name;
		Answer(onDone, "name updated");
	}

	public static void UpdateAvatar(string path, Action<string> onDone)
	{
		m_Icon = path;
		Answer(onDone, "avatar updated");
	}

	private static void Answer<T>(Action<T> callback, T value)
	{
		if (callback == null) {
			return;
		}
		if (instance != null) {
			instance.StartCoroutine(AnswerNextFrame(callback, value));
		} else {
			callback(value);
		}
	}

	private static IEnumerator AnswerNextFrame<T>(Action<T> callback, T value)
	{
		yield return null;
		callback(value);
	}
}
