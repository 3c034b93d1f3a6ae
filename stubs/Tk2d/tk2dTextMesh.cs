// Stand-in for 2D Toolkit's tk2dTextMesh: text with two colours and word wrapping at a fixed width per character.
using System.Text;
using UnityEngine;

/// <summary>
/// A text label. Every character is one unit wide, so <see cref="wordWrapWidth"/> is the most characters on a line.
/// </summary>
public class tk2dTextMesh : MonoBehaviour
{
	/// <summary>
	/// The text shown after <see cref="Commit"/>.
	/// </summary>
	public string text { get; set; } = string.Empty;

	/// <summary>
	/// Top colour, white by default.
	/// </summary>
	public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

	/// <summary>
	/// Bottom colour (gradient), white by default.
	/// </summary>
	public Color color2 { get; set; } = new Color(1f, 1f, 1f, 1f);

	/// <summary>
	/// Widest line in units (characters); zero or less means no wrapping.
	/// </summary>
	public int wordWrapWidth { get; set; }

	/// <summary>
	/// Applies pending changes; there is no mesh here, so it does nothing.
	/// </summary>
	public void Commit()
	{
	}

	/// <summary>
	/// Answers the text with '\n' put between words so no line is wider than <see cref="wordWrapWidth"/>;
	/// a word longer than that stays whole on its own line, and existing line breaks are kept.
	/// </summary>
	public string FormatText(string unformattedString)
	{
		if (unformattedString == null || wordWrapWidth <= 0)
		{
			return unformattedString;
		}
		var result = new StringBuilder();
		string[] paragraphs = unformattedString.Split('\n');
		for (int p = 0; p < paragraphs.Length; p++)
		{
			if (p > 0)
			{
				result.Append('\n');
			}
			int lineLength = 0;
			foreach (string word in paragraphs[p].Split(' '))
			{
				if (lineLength == 0)
				{
					result.Append(word);
					lineLength = word.Length;
				}
				else if (lineLength + 1 + word.Length <= wordWrapWidth)
				{
					result.Append(' ').Append(word);
					lineLength += 1 + word.Length;
				}
				else
				{
					result.Append('\n').Append(word);
					lineLength = word.Length;
				}
			}
		}
		return result.ToString();
	}
}
