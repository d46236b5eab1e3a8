using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

/// <summary>
/// Extension methods used across the game.
/// </summary>
public static class Extensions {
    private static readonly string[] Suffixes = { "", "K", "M", "B", "T" };

    /// <summary>
    /// A number made short for the player: below 1000 the whole number, above it a suffix per
    /// thousand (K, M, B, T, then aa, ab, …). precise keeps two decimals (1.25M) for panels and
    /// notifications; without it one decimal (1.2M) for the small "+N" texts. Decimals are cut,
    /// not rounded, so a balance never shows more than it holds.
    /// </summary>
    public static string ToGoodString(this double value, bool precise = false) {
        if (Math.Abs(value) < 1000)
            return Math.Floor(value).ToString("0", CultureInfo.InvariantCulture);
        int k = (int)Math.Floor(Math.Log10(Math.Abs(value)) / 3);
        double scale = precise ? 100 : 10;
        double shown = Math.Floor(value / Math.Pow(1000, k) * scale + 1e-9) / scale;
        string suffix = k < Suffixes.Length ? Suffixes[k] : "" + (char)('a' + (k - 5) / 26) + (char)('a' + (k - 5) % 26);
        return shown.ToString(precise ? "0.##" : "0.#", CultureInfo.InvariantCulture) + suffix;
    }

    /// <summary>
    /// The save's own encoding: each char is XORed with a fixed key char, so the same call turns
    /// the text back. ASCII text comes out as chars from U+4E00 to U+4E7F, never control chars.
    /// </summary>
    public static string EncryptDecrypt(this string text) {
        const string key = "pitstop";
        return new string(text.Select((c, i) => (char)(c ^ (0x4E00 | key[i % key.Length]))).ToArray());
    }

    public static T RemoveAtAndReturn<T>(this List<T> list, int index) {
        T item = list[index];
        list.RemoveAt(index);
        return item;
    }
}
