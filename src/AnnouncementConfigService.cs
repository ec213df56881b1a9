/*
 * Holds two plain data shapes that Newtonsoft.Json fills from, and writes to, the camelCase JSON
 * keys named in each attribute. One holds announcement settings; the other holds a version date
 * and a suppression time.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace belmeTec
{
    sealed class AnnouncementConfig
    {
        [JsonProperty("schemaVersion")]
        public int SchemaVersion { get; set; }
        [JsonProperty("enabled")]
        public bool Enabled { get; set; }
        [JsonProperty("versionDate")]
        public string VersionDate { get; set; }
        [JsonProperty("delaySeconds")]
        public int DelaySeconds { get; set; }
        [JsonProperty("title")]
        public string Title { get; set; }
        [JsonProperty("content")]
        public string Content { get; set; }
        [JsonProperty("imageUrl")]
        public string ImageUrl { get; set; }
        /// <summary>
        /// Stays null when the JSON has no images key.
        /// </summary>
        [JsonProperty("images")]
        public List<string> Images { get; set; }
        /// <summary>
        /// A missing key leaves this at 0.
        /// </summary>
        [JsonProperty("slideIntervalSeconds")]
        public int SlideIntervalSeconds { get; set; } = 0;
        [JsonProperty("linkUrl")]
        public string LinkUrl { get; set; }
        [JsonProperty("linkText")]
        public string LinkText { get; set; }
    }

    sealed class AnnouncementPreferences
    {
        [JsonProperty("versionDate")]
        public string VersionDate { get; set; }
        /// <summary>
        /// A missing key leaves this at DateTime.MinValue.
        /// </summary>
        [JsonProperty("suppressUntilUtc")]
        public DateTime SuppressUntilUtc { get; set; }
    }
}
