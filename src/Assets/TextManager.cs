/// <summary>
/// Exposes GetText through a static indexer: translate[id] returns GetText(id).
/// </summary>
public class TextManager : TextManagerOld {
	public class Table {
		public string this[string id] {
			get { return GetText(id); }
		}
	}

	public static Table translate = new Table();
}
