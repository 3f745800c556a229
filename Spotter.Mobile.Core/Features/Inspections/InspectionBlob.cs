/*
 * SQLite row holding a whole inspection as a JSON string, together with its inspection id and user
 * id. The Inspection property is not stored as a column. Each read deserializes Blob into a new
 * object, so edits to that object are lost unless it is assigned back. A null, empty or unreadable
 * Blob is logged and yields an empty Inspection. A failed write is logged and leaves Blob
 * unchanged.
 */
using System;
using Torvevik.Core.Common.Data;
using Spotter.Common.Data.FormData;
using SQLite.Net.Attributes;
using Newtonsoft.Json;
using System.IO;

namespace Spotter.Mobile.Core.Features.Inspections
{
	public class InspectionBlob : IIdentifiable
	{
		[PrimaryKey]
		[AutoIncrement]
		public int Id { get; set; }
		public string InspectionId { get; set; }
		public int UserId { get; set; }
		public string Blob { get; set; }

		[Ignore]
		public Inspection Inspection
		{
			get
			{
				if (!string.IsNullOrEmpty(Blob))
				{
					try
					{
						using (StringReader stringReader = new StringReader(Blob))
						using (JsonReader reader = new JsonTextReader(stringReader))
						{
							// Lets the reader continue past the first JSON value instead of
							// failing on trailing content.
							reader.SupportMultipleContent = true;
							JsonSerializer serializer = new JsonSerializer();
							return serializer.Deserialize<Inspection>(reader);
						}
					}
					catch (Exception e)
					{
						App.Logger.LogError("Deserialize Inspection (" + Blob.Length + "): " + e);
					}
				}
				return new Inspection();
			}
			set
			{
				try
				{
					using (var stringWriter = new StringWriter())
					{
						using (var jsonTextWriter = new JsonTextWriter(stringWriter))
						{
							var serializer = new JsonSerializer();
							serializer.Serialize(jsonTextWriter, value);
							jsonTextWriter.Close();
							// Read only after the writer is closed, so all output has been flushed
							// into the string.
							Blob = stringWriter.ToString();
						}
					}
				}
				catch (Exception e)
				{
					App.Logger.LogError("Serialize Inspection (" + Blob?.Length + "): " + e);
				}
			}
		}
	}
}
