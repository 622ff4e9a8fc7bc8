/*
 * Update details read from JSON: version, release date, download link, SHA-256 hash and
 * description, filled by Json.NET through JsonProperty on private setters.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Aura.CORE
{
	public class UpdateInfo
	{
		[JsonProperty]
		public string Version { get; private set; }
		[JsonProperty(ItemConverterType = typeof(JavaScriptDateTimeConverter))]
		public DateTime VersionDate { get; private set; }
		[JsonProperty]
		public string UpdateLink { get; private set; }
		[JsonProperty]
		public string SHA256 { get; private set; }
		[JsonProperty]
		public string Description { get; private set; }
	}
}
