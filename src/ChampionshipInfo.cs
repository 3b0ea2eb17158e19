using UnityEngine;

/// <summary>
/// A championship of the 16 nations: a group stage of four groups of four (three rounds, 3 points a
/// win), then quarter-finals, semi-finals and a final, each tie won by the first side to win two
/// matches. No match ends level: the player's plays on past a tie, the rest are won at random.
/// </summary>
public class ChampionshipInfo
{
	public enum ChampionshipPhase
	{
		GroupStage,
		Quarter,
		Semi,
		Final,
		Finished,
		Failed
	}

	public ChampionshipPhase phase = ChampionshipPhase.GroupStage;
	public bool eliminated;
	/// <summary>
	/// Group stage: the round, 1-3. Knockout: the match of the current tie, from 1.
	/// </summary>
	public int currentRound = 1;
	/// <summary>
	/// The player's match wins in the current tie.
	/// </summary>
	public int roundsWon;
	public string groupName;
	/// <summary>
	/// The player's group, the player first; groupScores holds their points in the same order.
	/// </summary>
	public Nationality[] groupMembers;
	public int[] groupScores = new int[4];
	public Nationality playerNation;
	public Nationality currentOpponent;
	public Nationality[] quarter = new Nationality[8];
	public Nationality[] semi = new Nationality[4];
	public Nationality[] final = new Nationality[2];
	/// <summary>
	/// The player's index in quarter, semi or final, by phase; its opponent is the pair partner.
	/// </summary>
	public int playerLadderPos;

	/// <summary>
	/// All 16 nations as drawn: group A is 0-3, B 4-7, C 8-11, D 12-15; the player is first in its group.
	/// </summary>
	private Nationality[] draw;

	private static readonly string[] keys =
	{
		"ChampPhase", "ChampEliminated", "ChampRound", "ChampRoundsWon", "ChampLadderPos", "ChampPlayer",
		"ChampOpponent", "ChampDraw", "ChampScores", "ChampQuarter", "ChampSemi", "ChampFinal"
	};

	public ChampionshipInfo(Nationality playerNation)
	{
		this.playerNation = playerNation;
		draw = (Nationality[])Nationality.all.Clone();
		for (int i = draw.Length - 1; i > 0; i--)
		{
			Swap(draw, i, Random.Range(0, i + 1));
		}
		int p = System.Array.IndexOf(draw, playerNation);
		Swap(draw, p, p - p % 4);
		FindGroup();
		currentOpponent = groupMembers[1];
	}

	public void InitNextMatch()
	{
		MatchInfo info = new MatchInfo();
		info.matchType = phase == ChampionshipPhase.GroupStage ? MatchInfo.MatchType.FreeKick : MatchInfo.MatchType.Penalty;
		info.player = playerNation;
		info.opponent = currentOpponent;
		Global.matchInfo = info;
	}

	/// <summary>
	/// Records the player's match against currentOpponent and moves the championship on.
	/// </summary>
	public void AdvancePhase(int playerGoals, int opponentGoals)
	{
		if (eliminated || phase >= ChampionshipPhase.Finished)
		{
			return;
		}
		if (phase == ChampionshipPhase.GroupStage)
		{
			PlayGroupRound(playerGoals, opponentGoals);
		}
		else
		{
			currentRound++;
			if (playerGoals > opponentGoals)
			{
				roundsWon++;
			}
			if (roundsWon == 2 || currentRound - 1 - roundsWon == 2)
			{
				EndTie(roundsWon == 2);
			}
		}
	}

	/// <summary>
	/// Debug: plays the rest of the current phase as won.
	/// </summary>
	public void AdvancePhase()
	{
		ChampionshipPhase start = phase;
		while (phase == start && phase < ChampionshipPhase.Finished && !eliminated)
		{
			AdvancePhase(1, 0);
		}
	}

	private void PlayGroupRound(int playerGoals, int opponentGoals)
	{
		if (playerGoals > opponentGoals)
		{
			groupScores[0] += 3;
		}
		else
		{
			groupScores[currentRound] += 3;
		}
		// The other two rivals (indices 1-3 without currentRound) play each other.
		int a = currentRound == 1 ? 2 : 1;
		int b = 6 - currentRound - a;
		groupScores[Random.Range(0, 2) == 0 ? a : b] += 3;

		if (currentRound < 3)
		{
			currentRound++;
			currentOpponent = groupMembers[currentRound];
		}
		else
		{
			EndGroupStage();
		}
	}

	/// <summary>
	/// Plays the other groups and puts each group's top two into the quarter-finals, crossed:
	/// A1-B2, B1-A2, C1-D2, D1-C2.
	/// </summary>
	private void EndGroupStage()
	{
		Nationality[] firsts = new Nationality[4];
		Nationality[] seconds = new Nationality[4];
		for (int g = 0; g < 4; g++)
		{
			Nationality[] members = Group(g);
			int[] scores = groupScores;
			if (members[0] != playerNation)
			{
				scores = new int[4];
				for (int i = 0; i < 4; i++)
				{
					for (int j = i + 1; j < 4; j++)
					{
						scores[Random.Range(0, 2) == 0 ? i : j] += 3;
					}
				}
			}
			// Best first; equal points keep the draw order (an insertion sort passes only lower scores).
			int[] order = { 0, 1, 2, 3 };
			for (int i = 1; i < 4; i++)
			{
				int o = order[i];
				int j = i;
				while (j > 0 && scores[order[j - 1]] < scores[o])
				{
					order[j] = order[j - 1];
					j--;
				}
				order[j] = o;
			}
			firsts[g] = members[order[0]];
			seconds[g] = members[order[1]];
		}
		quarter = new Nationality[]
		{
			firsts[0], seconds[1], firsts[1], seconds[0], firsts[2], seconds[3], firsts[3], seconds[2]
		};
		phase = ChampionshipPhase.Quarter;
		currentRound = 1;
		roundsWon = 0;
		playerLadderPos = System.Array.IndexOf(quarter, playerNation);
		if (playerLadderPos < 0)
		{
			eliminated = true;
		}
		else
		{
			currentOpponent = quarter[playerLadderPos ^ 1];
		}
	}

	/// <summary>
	/// Ends the player's tie: the other ties get a random winner, the tie's winner takes the
	/// player's place in the next round and the phase moves on.
	/// </summary>
	private void EndTie(bool won)
	{
		Nationality[] ladder = phase == ChampionshipPhase.Quarter ? quarter : phase == ChampionshipPhase.Semi ? semi : final;
		Nationality[] next = phase == ChampionshipPhase.Quarter ? semi : phase == ChampionshipPhase.Semi ? final : null;
		if (next != null)
		{
			for (int i = 0; i < ladder.Length; i += 2)
			{
				next[i / 2] = ladder[i + Random.Range(0, 2)];
			}
			playerLadderPos /= 2;
			next[playerLadderPos] = won ? playerNation : currentOpponent;
			currentOpponent = next[playerLadderPos ^ 1];
		}
		eliminated = !won;
		currentRound = 1;
		roundsWon = 0;
		phase++;
	}

	public void Save()
	{
		PlayerPrefs.SetInt("ChampPhase", (int)phase);
		PlayerPrefs.SetInt("ChampEliminated", eliminated ? 1 : 0);
		PlayerPrefs.SetInt("ChampRound", currentRound);
		PlayerPrefs.SetInt("ChampRoundsWon", roundsWon);
		PlayerPrefs.SetInt("ChampLadderPos", playerLadderPos);
		PlayerPrefs.SetInt("ChampPlayer", System.Array.IndexOf(Nationality.all, playerNation));
		PlayerPrefs.SetInt("ChampOpponent", System.Array.IndexOf(Nationality.all, currentOpponent));
		PlayerPrefs.SetString("ChampDraw", Encode(draw));
		PlayerPrefs.SetString("ChampScores", string.Join(",", groupScores));
		PlayerPrefs.SetString("ChampQuarter", Encode(quarter));
		PlayerPrefs.SetString("ChampSemi", Encode(semi));
		PlayerPrefs.SetString("ChampFinal", Encode(final));
		PlayerPrefs.Save();
	}

	public void Load()
	{
		phase = (ChampionshipPhase)PlayerPrefs.GetInt("ChampPhase");
		eliminated = PlayerPrefs.GetInt("ChampEliminated") == 1;
		currentRound = PlayerPrefs.GetInt("ChampRound");
		roundsWon = PlayerPrefs.GetInt("ChampRoundsWon");
		playerLadderPos = PlayerPrefs.GetInt("ChampLadderPos");
		playerNation = Nationality.all[PlayerPrefs.GetInt("ChampPlayer")];
		currentOpponent = Nationality.all[PlayerPrefs.GetInt("ChampOpponent")];
		draw = Decode(PlayerPrefs.GetString("ChampDraw"));
		string[] scores = PlayerPrefs.GetString("ChampScores").Split(',');
		groupScores = new int[scores.Length];
		for (int i = 0; i < scores.Length; i++)
		{
			groupScores[i] = int.Parse(scores[i]);
		}
		quarter = Decode(PlayerPrefs.GetString("ChampQuarter"));
		semi = Decode(PlayerPrefs.GetString("ChampSemi"));
		final = Decode(PlayerPrefs.GetString("ChampFinal"));
		FindGroup();
	}

	/// <summary>
	/// Removes the saved championship.
	/// </summary>
	public static void Clear()
	{
		foreach (string key in keys)
		{
			PlayerPrefs.DeleteKey(key);
		}
		PlayerPrefs.Save();
	}

	private void FindGroup()
	{
		int g = System.Array.IndexOf(draw, playerNation) / 4;
		groupName = "" + "ABCD"[g];
		groupMembers = Group(g);
	}

	/// <summary>
	/// The four members of group g (0-3) as drawn.
	/// </summary>
	private Nationality[] Group(int g)
	{
		Nationality[] members = new Nationality[4];
		for (int i = 0; i < 4; i++)
		{
			members[i] = draw[4 * g + i];
		}
		return members;
	}

	private static void Swap(Nationality[] a, int i, int j)
	{
		Nationality t = a[i];
		a[i] = a[j];
		a[j] = t;
	}

	/// <summary>
	/// Nations as indices into Nationality.all, comma-joined; an empty place is -1.
	/// </summary>
	private static string Encode(Nationality[] nations)
	{
		string[] indices = new string[nations.Length];
		for (int i = 0; i < nations.Length; i++)
		{
			indices[i] = "" + System.Array.IndexOf(Nationality.all, nations[i]);
		}
		return string.Join(",", indices);
	}

	private static Nationality[] Decode(string s)
	{
		string[] indices = s.Split(',');
		Nationality[] nations = new Nationality[indices.Length];
		for (int i = 0; i < indices.Length; i++)
		{
			int n = int.Parse(indices[i]);
			if (n >= 0)
			{
				nations[i] = Nationality.all[n];
			}
		}
		return nations;
	}
}
