using Newtonsoft.Json;

namespace Cross
{
	public static class FBResultCustom
	{
		/// <summary>
		/// The result's JSON, or null when there is no result, an error or no text.
		/// </summary>
		public static FacebookResult Deserialize(FBResult result)
		{
			if (result == null || !string.IsNullOrEmpty(result.Error) || string.IsNullOrEmpty(result.Text))
			{
				return null;
			}
			return JsonConvert.DeserializeObject<FacebookResult>(result.Text);
		}
	}
}
