/*
 * Keeps the score as a banked total plus an open chain. Each scoring event adds points and raises
 * the multiplier, and the chain is banked when no event arrives within ChainDuration or when
 * EndChain is called. Every setter refreshes the UI; the score label shows the banked total plus
 * the open chain's value, padded to ten digits.
 */
using UnityEngine;

public class Score : MonoBehaviour
{
	public float ScoreChainPointsMultiplier;
	public float GrazePoints;
	public float ChainDuration;
	
	private float __total_score;
	private float _currentChainPoints;
	private float _currentChainMultiplier;
	
	public int score { get{ return (int)_total_score; } }

	public float TimeSinceLastScoringEvent { get; private set; }

	private float _total_score{ get{ return __total_score; } set{ __total_score = value; refreshScore(); } }
	public float CurrentChainPoints
	{
		get { return _currentChainPoints; }
		private set { _currentChainPoints = value; refreshScore(); }
	}

	public float CurrentChainMultiplier
	{
		get { return _currentChainMultiplier; }
		// Each change of the multiplier is also passed to the achievement checks.
		private set { _currentChainMultiplier = value; refreshMultiply(); AchievementManager.checkMultiplyAchievements(_currentChainMultiplier); }
	}

	private static Score _instance = null;
	public static Score Instance { get { return _instance; } }

	private void Awake()
	{
		_instance = this;
		// Starts expired, so no chain counts as open before the first event.
		TimeSinceLastScoringEvent = ChainDuration;
	}

	private void Update()
	{
		TimeSinceLastScoringEvent += TimeHelper.Instance.MusicDeltaTime;

		if (TimeSinceLastScoringEvent > ChainDuration) EndChain();
	}

	public void PushScoringEvent(float p_points)
	{
		TimeSinceLastScoringEvent = 0;
		CurrentChainPoints += p_points;
		CurrentChainMultiplier += ScoreChainPointsMultiplier;
	}

	public void PushGrazingEvent()
	{
		_total_score += GrazePoints;
	}

	public void EndChain()
	{
		// For example, 3 events of 100 with ScoreChainPointsMultiplier 0.5 bank 300 × (1 + 1.5) =
		// 750.
		_total_score += CurrentChainPoints * (1 + CurrentChainMultiplier);
		CurrentChainMultiplier = 0;
		CurrentChainPoints = 0;
	}
	
	public void ClearChain(){
		EndChain();
		TimeSinceLastScoringEvent = ChainDuration;
	}
	
	public void resetScore(){
		CurrentChainMultiplier = 0;
		CurrentChainPoints = 0;
		_total_score = 0;
	}
	
	// Update UI
	private void refreshScore(){ InGameUIEventHandler.Instance.ScoreLabel.text = ((int)(__total_score+CurrentChainPoints*(1+CurrentChainMultiplier))).ToString("D10"); }
	/// <summary>
	/// The label shows one plus the multiplier, the same factor EndChain applies.
	/// </summary>
	private void refreshMultiply(){ InGameUIEventHandler.Instance.MultiplyLabel.text = "x"+(CurrentChainMultiplier + 1); }
}
