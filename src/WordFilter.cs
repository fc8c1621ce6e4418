using UnityEngine;
using System.Text.RegularExpressions;

/// <summary>
/// Chat word filter of the level; mInstance points at the live instance between Awake and
/// OnDestroy. Each listed word, matched as a whole word in any case, becomes as many '*'.
/// </summary>
public class WordFilter : MonoBehaviour
{
	public static WordFilter mInstance;
	
	private static readonly string[] words = new string[]
	{
		"fuck", "fucker", "fucking", "motherfucker", "shit", "shitty", "bullshit", "bitch", "bastard",
		"asshole", "ass", "dumbass", "jackass", "dick", "dickhead", "cock", "cunt", "pussy", "prick",
		"slut", "whore", "wanker", "twat", "bollocks", "piss", "damn", "crap", "retard", "fag", "faggot",
		"nigger", "nigga",
	};
	
	private static readonly Regex pattern = new Regex(@"\b(" + string.Join("|", words) + @")\b", RegexOptions.IgnoreCase);
	
	void Awake()
	{
		mInstance = this;
	}
	
	void OnDestroy()
	{
		if(mInstance == this)
		{
			mInstance = null;
		}
	}
	
	public string FilterString(string text)
	{
		if(string.IsNullOrEmpty(text))
		{
			return text;
		}
		return pattern.Replace(text, new MatchEvaluator(Stars));
	}
	
	private static string Stars(Match match)
	{
		return new string('*', match.Length);
	}
}
