// Stand-in for the ranking service's score sender (no ranking server here): keeps the score it was sent.
public class SSSendScore
{
	private static SSSendScore m_Instance = new SSSendScore();

	private long m_Score;

	public static SSSendScore Instance
	{
		get { return m_Instance; }
	}

	public long Score
	{
		get { return m_Score; }
	}

	public void UpdateScore(long score)
	{
		m_Score = score;
	}
}
