/// <summary>
/// 游戏开始界面数据
/// </summary>
public class GameStartData
{
	/// <summary>
	/// Values the start screen shows and the audio switches it restores.
	/// </summary>
	public int starNum;
	public int highScore;
	public bool isOpenMusic;
	public bool isOpenSound;

	public GameStartData(int _starNum, int _highScore, bool _IsOpenMusic, bool _IsOpenSound)
	{
		starNum = _starNum;
		highScore = _highScore;
		isOpenMusic = _IsOpenMusic;
		isOpenSound = _IsOpenSound;
	}
}

/// <summary>
/// 报告界面数据
/// </summary>
public class ReportData
{
	public int score;
	public int bestScore;
	public int starNum;
	public bool isBest;
}
