namespace com.google.zxing.client.result.optional
{
	
	
	/// <summary> <p>Implements parsing of an NDEF Smart Poster. This is a sort of meta-record that can encapsulate several
	/// other kinds of records. We will delegate most parsing decisions elsewhere.</p>
	/// 
	/// <p>This does not attempt to replicate any Android behavior such as treating tel: URIs as
	/// above all other URIs, or treat vcard: URIs as a signal to look for a separate payload.</p>
	/// </summary>
	sealed class NDEFSmartPosterResultParser:AbstractNDEFResultParser
	{
		
		public static NDEFSmartPosterParsedResult parse(Result result)
		{
            sbyte[] bytes = result.RawBytes;
			if (bytes == null)
			{
				return null;
			}
			
			NDEFRecord ndefRecord = NDEFRecord.readRecord(bytes, 0);
			if (ndefRecord == null || !ndefRecord.MessageBegin || !ndefRecord.MessageEnd)
			{
				return null;
			}
            // Only a Smart Poster record ("Sp") that is the sole record of its message is
            // accepted; anything else yields null.
            if (!ndefRecord.Type.Equals("Sp"))
			{
				return null;
			}
			
			// We have to find some subpayloads we know about. These are in a specified order, but we want to
			// process title / URI first in the final output (because they're more important than e.g. action record)
			// so we have to postprocess a little bit
			
			int position = 0;
			int count = 0;
			NDEFRecord subRecord = null;
			
			sbyte[] payload = ndefRecord.Payload;
			// Stays -1 when no "act" subrecord is present.
			int action = - 1;
			System.String title = null;
			System.String uri = null;
			
			// Subrecords are walked back to back by their total length; the walk stops at the end
			// of the payload or at the first record that cannot be read.
			while (position < payload.Length && (subRecord = NDEFRecord.readRecord(payload, position)) != null)
			{
				// We expect the first subrecord to be a message-begin, but no others
				if (count == 0 && !subRecord.MessageBegin)
				{
					return null;
				}
				
				System.String type = subRecord.Type;
				if ("T".Equals(type))
				{
					System.String[] textResult = NDEFTextResultParser.decodeTextPayload(subRecord.Payload);
					// Only the second decoded element is kept as the title; a later "T" record
					// overwrites an earlier one.
					title = textResult[1];
				}
				else if ("U".Equals(type))
				{
					uri = NDEFURIResultParser.decodeURIPayload(subRecord.Payload);
				}
				else if ("act".Equals(type))
				{
					// The first payload byte is taken as signed, so byte values above 127 come out
					// negative.
					action = subRecord.Payload[0];
				}
				count++;
				position += subRecord.TotalRecordLength;
			}
			
			// We should end up with a count of at least one and a last record that ends the message.
			// Otherwise the payload is malformed.
			if (count == 0 || (subRecord != null && !subRecord.MessageEnd))
			{
				return null;
			}
			
			return new NDEFSmartPosterParsedResult(action, uri, title);
		}
	}
}
