/// <summary>
/// What a popup shows.
/// </summary>
public class PopupBuilder {

	public string text;

	public static PopupBuilder Create() {
		return new PopupBuilder();
	}

	public PopupBuilder SetText(string text) {
		this.text = text;
		return this;
	}
}
