using UnityEngine;

/// <summary>
/// A national team: its name, the flag and uniform textures under Resources/Textures and its sock colour.
/// </summary>
public class Nationality
{
	public string name;
	public string flagTextureName;
	public string uniformTextureName;
	/// <summary>
	/// Degrees about the flag's normal when the flag is drawn on a sphere.
	/// </summary>
	public float displayRotation;
	public Color sockColor;

	/// <summary>
	/// The 16 nations of the game, in the order the country pick steps through them.
	/// </summary>
	public static Nationality[] all = new Nationality[]
	{
		new Nationality("Brazil", new Color(1f, 1f, 1f)),
		new Nationality("Germany", new Color(1f, 1f, 1f)),
		new Nationality("Argentina", new Color(0.1f, 0.1f, 0.1f)),
		new Nationality("France", new Color(1f, 0f, 0f)),
		new Nationality("Spain", new Color(0f, 0f, 0.5f)),
		new Nationality("Italy", new Color(0f, 0.3f, 0.8f)),
		new Nationality("England", new Color(1f, 1f, 1f)),
		new Nationality("Netherlands", new Color(1f, 0.5f, 0f)),
		new Nationality("Portugal", new Color(0.7f, 0f, 0.1f)),
		new Nationality("Belgium", new Color(1f, 0f, 0f)),
		new Nationality("Uruguay", new Color(0.1f, 0.1f, 0.1f)),
		new Nationality("Croatia", new Color(0f, 0f, 0.6f)),
		new Nationality("Mexico", new Color(0.8f, 0f, 0f)),
		new Nationality("USA", new Color(1f, 1f, 1f)),
		new Nationality("Japan", new Color(0f, 0f, 0.6f)),
		new Nationality("Poland", new Color(1f, 0f, 0f))
	};

	public Nationality(string name, Color sockColor)
	{
		this.name = name;
		this.sockColor = sockColor;
		flagTextureName = "flag_" + name.ToLower();
		uniformTextureName = "uniform_" + name.ToLower();
	}
}
