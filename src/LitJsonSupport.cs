using LitJson;

/// <summary>
/// LitJson converters the game registers once, in GameManager.Awake. Float fields are written
/// as JSON numbers and read back from any JSON number (whole numbers come in as int or long,
/// others as double), so classes holding floats go through JsonMapper both ways.
/// </summary>
public class LitJsonSupport
{
	public static void Register() {
		JsonMapper.RegisterExporter<float>((value, writer) => writer.Write(value));
		JsonMapper.RegisterImporter<double, float>((input) => (float)input);
		JsonMapper.RegisterImporter<int, float>((input) => (float)input);
		JsonMapper.RegisterImporter<long, float>((input) => (float)input);
	}
}
