using Newtonsoft.Json;

namespace Cross
{
	/// <summary>
	/// The server's JSON answer.
	/// </summary>
	public class JsonOperation
	{
		public readonly string text;

		public JsonOperation(string text)
		{
			this.text = text;
		}

		public T GetJson<T>()
		{
			return JsonConvert.DeserializeObject<T>(text);
		}
	}
}
