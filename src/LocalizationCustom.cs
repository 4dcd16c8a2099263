/*
 * Looks up display text by a numeric string key, giving the Japanese entry when the system
 * language is Japanese and the English one otherwise. A missing key comes back unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts in Japanese and English, picked by the system language.
/// </summary>
public static class LocalizationCustom
{
	public enum LocalizeType
	{
		Normal,
		Button,
	}

	// key: { Japanese, English }
	private static readonly Dictionary<string, string[]> texts = new Dictionary<string, string[]>
	{
		{ "49", new[] { "ダイヤ", "diamonds" } },
		{ "85", new[] { "コイン", "coins" } },
		{ "472", new[] { "タップして入力", "Tap to enter" } },
		{ "473", new[] { "あなたの名前", "Your name" } },
		{ "474", new[] { "名前を決めてね", "Choose a name" } },
		{ "475", new[] { "タップして名前を入力", "Tap to enter a name" } },
		{ "476", new[] { "赤ちゃんに名前をつけてね", "Name the baby" } },
		{ "477", new[] { "名前をつけてね", "Give a name" } },
		{ "645", new[] { "", "Not enough " } },
		{ "646", new[] { "が足りません。\nショップに行きますか？", ".\nGo to the shop?" } },
	};

	public static bool Japanese(LocalizeType type)
	{
		// The LocalizeType argument is ignored; only the system language decides.
		return Application.systemLanguage == SystemLanguage.Japanese;
	}

	public static string Get(string key, LocalizeType type = LocalizeType.Normal)
	{
		string[] text;
		// Get("49") gives diamonds on an English system; Get("999") gives 999.
		return texts.TryGetValue(key, out text) ? text[Japanese(type) ? 0 : 1] : key;
	}
}
