/*
 * Value-type ranking row, copied on assignment; score and track_record are strings.
 */
using UnityEngine;

public struct RankingData
{
	// ランキング
	public int rank;
	public string name;
	public string score;
	public string track_record;
}
