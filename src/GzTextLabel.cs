/*
 * Builds a text label from a panel object, which is this component's GameObject, and a child
 * "Text" object holding a uGUI Text; both are sized to the given width and height. Most setters
 * change every Text under the panel. That means the stroke and shadow copies added by setStroke
 * and setShadow follow later changes to text, font, size, alignment and line spacing. setFontColor
 * changes only the main text, so the copies keep their own colour. init has to run before the
 * other methods, because they read txt, textPanel and the rects it sets up.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class GzTextLabel : MonoBehaviour
{
	public const int TEXT_TYPE_DEFAULT = 1110;

	public const int TEXT_TYPE_LEVEL = 1111;

	public const int TEXT_TYPE_DMG = 1112;

	private GameObject textPanel;

	private GameObject textLabel;

	private Text txt;

	private Font commonFont;

	private Color defaultColor;

	private int txtType;

	private RectTransform textPanelRect;

	private RectTransform textLabelRect;

	private Transform mTransform;

	public GzTextLabel()
	{
	}

	public void Awake()
	{
		this.txtType = GzTextLabel.TEXT_TYPE_DEFAULT;
	}

	/// <summary>
	/// The default alignment is MiddleCenter.
	/// </summary>
	public void init(Transform parent, string text, int fontSize, bool isConvert, float width, float height)
	{
		this.init(parent, text, fontSize, isConvert, width, height, TextAnchor.MiddleCenter);
	}

	public void init(Transform parent, string text, int fontSize, bool isConvert, float width, float height, TextAnchor anchor)
	{
		base.transform.SetParent(parent);
		this.textPanel = base.gameObject;
        this.textPanelRect = this.textPanel.GetComponent<RectTransform>();
		// A GameObject made with new GameObject has a plain Transform. Adding a RectTransform
		// replaces it, so the panel can be sized.
		if (!this.textPanelRect)
		{
			this.textPanelRect = this.textPanel.AddComponent<RectTransform>();
		}
		GzUtil.setRectSize(isConvert, this.textPanelRect, width, height);
		this.textLabel = new GameObject("Text");
		this.textLabel.transform.SetParent(this.textPanel.transform);
		this.defaultColor = Color.white;
		this.txt = this.textLabel.AddComponent<Text>();
		this.txt.text = text;
		// The font is loaded from a fixed Resources path. setFont can replace it later on every
		// Text.
		this.txt.font = Resources.Load<Font>("Fonts/Electrolize-Regular");
        this.txt.fontSize = fontSize;
        this.txt.color = this.defaultColor;
		this.txt.alignment = anchor;
        this.textLabelRect = this.txt.GetComponent<RectTransform>();
		GzUtil.setRectSize(isConvert, this.textLabelRect, width, height);
		this.textLabelRect.localScale = new Vector3(1f, 1f, 1f);

		base.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	/// <summary>
	/// This reflows the text with newlines, using each glyph's advance. Example: maxWidth 100,
	/// every advance 10, text "hello world". The "l" in "world" brings lineWidth to 100. The last
	/// space becomes a newline and lineWidth restarts at 40 for "worl". The result is
	/// "hello\nworld".
	/// </summary>
	public void setDimensions(float maxWidth)
	{
		StringBuilder stringBuilder = new StringBuilder();
		float lineWidth = 0f;
		float wordWidth = 0f;
		int fontSize = this.txt.fontSize;
		foreach (char c in this.txt.text)
		{
			CharacterInfo characterInfo;
			// A character the font cannot report adds no width but is still appended.
			if (this.txt.font.GetCharacterInfo(c, out characterInfo, fontSize))
			{
				// wordWidth is the width of the current run of ASCII letters, carried to the next
				// line when a word wraps.
				lineWidth += characterInfo.advance;
				if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z'))
				{
					wordWidth += characterInfo.advance;
				}
				else
				{
					wordWidth = 0f;
				}
			}
			if (lineWidth >= maxWidth)
			{
				if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z'))
				{
					lineWidth = wordWidth;
					// The last space on the current line is found in the builder itself, so
					// newlines added before it don't shift its index.
					string text = stringBuilder.ToString();
					int spaceIndex = text.LastIndexOf(" ");
					// If no space follows the last newline, as with one long word, nothing is
					// inserted and the word runs past maxWidth. lineWidth is still reset to the
					// word's width.
					if (spaceIndex > text.LastIndexOf("\n"))
					{
						// The space is replaced in place, so the builder's length stays the same.
						stringBuilder.Remove(spaceIndex, 1);
						stringBuilder.Insert(spaceIndex, "\n");
					}
				}
				else
				{
					// For a character that is not a letter, the break goes right before it, and
					// its advance starts the new line's width.
					stringBuilder.Append("\n");
					lineWidth = characterInfo.advance;
				}
			}
			stringBuilder.Append(c);
		}
		// setText writes the reflowed string to every Text child, copies included.
		this.setText(stringBuilder.ToString());
	}

	public void setContentSize(bool isConvert, float width, float height)
	{
		GzUtil.setRectSize(isConvert, this.textPanelRect, width, height);
		GzUtil.setRectSize(isConvert, this.textLabelRect, width, height);
	}

	public Vector2 getContentSize()
	{
		// This is the panel rect's size, not the size the text actually needs.
		return this.textPanelRect.rect.size;
	}

	public Vector3 getPosition()
	{
    return textPanelRect.transform.localPosition;
	}

	public void setPosition(Vector3 pos)
	{
    textPanelRect.transform.localPosition = pos;
	}

	public void setFont(Font font)
	{
		Text[] componentsInChildren = base.transform.GetComponentsInChildren<Text>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].font = font;
		}
	}

	public void setVisible(bool isShow)
	{
		base.gameObject.SetActive(isShow);
	}

	public void setFontStyle(FontStyle style)
	{
		Text[] componentsInChildren = base.transform.GetComponentsInChildren<Text>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].fontStyle = style;
		}
	}

	public void setFontSize(int size)
	{
		Text[] componentsInChildren = base.transform.GetComponentsInChildren<Text>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].fontSize = size;
		}
	}

	public void setFontColor(Color32 color)
	{
        // Only the main text changes, so stroke and shadow copies keep their colour.
        this.txt.color = color;
	}

	public void setFontColor(Color color)
	{
        this.txt.color = color;
	}

	public void setFontAlign(TextAnchor anchor)
	{
		Text[] componentsInChildren = base.transform.GetComponentsInChildren<Text>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].alignment = anchor;
		}
	}

	public void setText(string str)
	{
		Text[] componentsInChildren = base.transform.GetComponentsInChildren<Text>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].text = str;
		}
	}

	public string getText()
	{
		// This reads the main text only.
		return this.txt.text;
	}

	public void setLineSpacing(float point)
	{
		Text[] componentsInChildren = base.transform.GetComponentsInChildren<Text>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].lineSpacing = point;
		}
	}

	/// <summary>
	/// This adds four coloured copies of the text, offset left, right, up and down by strokeSize.
	/// Each is moved to sibling index 0, so it draws behind the main text. Calling it again adds
	/// four more.
	/// </summary>
	public void setStroke(float strokeSize, Color32 color)
	{
		for (int i = 0; i < 4; i++)
		{
            GameObject stroke = new GameObject("Stroke");
			stroke.transform.SetParent(this.textPanel.transform);
			stroke.transform.SetSiblingIndex(0);
            Text text = stroke.AddComponent<Text>();
			text.text = this.txt.text;
            text.font = this.txt.font;
			text.fontSize = this.txt.fontSize;
            text.alignment = this.txt.alignment;
			text.color = color;
			RectTransform strokeRect = stroke.GetComponent<RectTransform>();
			GzUtil.setRectSize(false, strokeRect, this.textPanelRect.rect.size.x, this.textPanelRect.rect.size.y);
			Vector3 offset = Vector3.zero;
			switch (i)
			{
			case 0:
				offset = new Vector3(-strokeSize, 0f, 0f);
				break;

			case 1:
				offset = new Vector3(strokeSize, 0f, 0f);
				break;

			case 2:
				offset = new Vector3(0f, strokeSize, 0f);
				break;

			case 3:
				offset = new Vector3(0f, -strokeSize, 0f);
				break;
			}
			strokeRect.transform.localPosition = offset;
			stroke.transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}

	/// <summary>
	/// This adds one copy of the text, offset dim to the right and dim down and drawn behind the
	/// main text. For example, dim 2 places it at (2, -2).
	/// </summary>
	public void setShadow(float dim, Color color)
	{
        GameObject shadow = new GameObject("Shadow");
		shadow.transform.SetParent(this.textPanel.transform);
		shadow.transform.SetSiblingIndex(0);
        Text text = shadow.AddComponent<Text>();
		text.text = this.txt.text;
        text.font = this.txt.font;
		text.fontSize = this.txt.fontSize;
        text.alignment = this.txt.alignment;
		text.color = color;
		RectTransform shadowRect = shadow.GetComponent<RectTransform>();
		GzUtil.setRectSize(false, shadowRect, this.textPanelRect.rect.size.x, this.textPanelRect.rect.size.y);
		shadowRect.transform.localPosition = new Vector3(dim, -dim, 0f);
		shadow.transform.localScale = new Vector3(1f, 1f, 1f);
	}
}
