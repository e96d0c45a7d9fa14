/// <summary>
/// Returns the 32-bit FNV-1a hash of a string's UTF-16 code units, multiplying with unchecked
/// wraparound; null returns 0.
/// </summary>
internal sealed class StringHasher
{
	//-----------------------------------------------------------------------------------------------
	internal static uint ComputeStringHash(string s)
	{
		unchecked
		{
			uint hash = 0;
			if (s != null)
			{
				hash = 2166136261; // offset
				for (int idx = 0; idx < s.Length; idx++)
				{
					hash = ((uint)s[idx] ^ hash) * 16777619; // FNV-prime
				}
			}
			return hash;
		}
	}
}
