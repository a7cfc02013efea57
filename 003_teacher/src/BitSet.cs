using System;
using System.Linq;
using Newtonsoft.Json;

/// <summary>
/// Bits are stored in 32-bit words, least significant bit first; index 37 lives in word 1 at bit 5.
/// Unset words read as zero.
/// </summary>
public class BitSet
{
    /// <summary>
    /// Serialized privately so the word array round-trips through JSON.
    /// </summary>
    [JsonProperty]
    private UInt32[] m_bits;

    public string bitsString {
        get {
            if (m_bits.Length == 1)
            {
                return m_bits [0].ToString();
            }
            return string.Join (',', m_bits);
        }
    }

    public BitSet ()
    {
        m_bits = new UInt32 [1];
    }

    public BitSet(uint val)
    {
        m_bits = new UInt32 [1];
        m_bits [0] = val;
    }

    public BitSet(uint[] values)
    {
        Array.Resize (ref m_bits, values.Length);
        Array.Copy (values, m_bits, m_bits.Length);
    }

    public bool IsSet (int index)
    {
        // Word index is index / 32; bit position is index % 32, so index 33 maps to word 1, bit 1.
        int bitNum = index >> 5;
        if (bitNum >= m_bits.Length) {
            return false;
        }
        return (m_bits [bitNum] & (1 << (index & 0x1F))) != 0;
    }

    /// <summary>
    /// True if any listed index is set, not all; an empty array gives false.
    /// </summary>
    public bool IsSet (int[] indexes)
    {
        foreach (int index in indexes) {
            if (IsSet (index)) {
                return true;
            }
        }
        return false;
    }

    public void SetBit (int index)
    {
        int bitNum = index >> 5;
        if (bitNum >= m_bits.Length) {
            // Grows the array so the word exists; new words start at zero.
            Array.Resize (ref m_bits, bitNum + 1);
        }
        m_bits [bitNum] |= (uint) (1 << (index & 0x1F));
    }

    public void SetBits(BitSet other)
    {
        if (other.m_bits.Length > m_bits.Length)
        {
            Array.Resize (ref m_bits, other.m_bits.Length);
        }
        for (int i = 0; i < other.m_bits.Length; ++i)
        {
            m_bits [i] |= other.m_bits [i];
        }
    }

    /// <summary>
    /// Indexes past the stored words are already clear, so nothing is allocated.
    /// </summary>
    public void ClearBit (int index)
    {
        int bitNum = index >> 5;
        if (bitNum >= m_bits.Length) {
            return;
        }
        m_bits [bitNum] &= (uint)~(1 << (index & 0x1F));
    }

    /// <summary>
    /// Only fills words already allocated; bits past the current length stay unset.
    /// </summary>
    public void SetAll()
    {
        int count = m_bits.Length;
        for (int i = 0; i < count; ++i)
        {
            m_bits [i] = 0xFFFFFFFF;
        }
    }

    public void ClearAll()
    {
        Array.Clear (m_bits, 0, m_bits.Length);
    }

    public bool IsSubsetOf (BitSet other)
    {
        if (other == null)
        {
            throw new ArgumentNullException ("other");
        }

        uint[] otherBits = other.m_bits;
        int sharedLength = Math.Min(m_bits.Length, otherBits.Length);

        for (int i = 0; i < sharedLength; i++)
        {
            UInt32 mine = m_bits [i];
            if ((mine & otherBits [i]) != mine) {
                return false;
            }
        }

        // If there are any set bits left on the longer array that are beyond
        // the bounds of the shorter array, the first set is not a subset
        // of the second
        int longerLength = m_bits.Length - sharedLength;
        for (int i = 0; i < longerLength; ++i)
        {
            if (m_bits [sharedLength + i] != 0) {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Tests only the first word, and returns true as soon as one value covers it.
    /// </summary>
    public bool IsSubsetOfIntValues (uint[] values)
    {
        foreach (uint value in values)
        {
            if ((m_bits [0] & value) == m_bits [0])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when every bit of other is also set here.
    /// </summary>
    public bool HasFlag(BitSet other)
    {
        return other.IsSubsetOf (this);
    }

    /// <summary>
    /// The mask test of the type filters: true when every flag of other is set here (an empty
    /// other matches any mask), as HasFlag did for the int masks.
    /// </summary>
    public bool IsFlagsEquils(BitSet other)
    {
        return other != null && other.IsSubsetOf (this);
    }

    /// <summary>
    /// Masks kept as int (preferences, the int-mask pages) convert to and from the first word.
    /// </summary>
    public static implicit operator BitSet(int value) => new BitSet ((uint) value);

    public static implicit operator int(BitSet value) => value == null || value.m_bits.Length == 0 ? 0 : (int) value.m_bits [0];

    /// <summary>
    /// Reads a mask of the data files written as a number or an array of numbers (words, least
    /// significant first); an object falls back to the m_bits shape.
    /// </summary>
    public class MaskConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(BitSet);

        public override bool CanWrite => false;

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            switch (reader.TokenType)
            {
                case JsonToken.Null: return new BitSet ();
                case JsonToken.Integer: return new BitSet (Convert.ToUInt32 (reader.Value));
                case JsonToken.StartArray: return new BitSet (serializer.Deserialize<uint[]> (reader));
                default:
                    var bits = new BitSet ();
                    serializer.Populate (reader, bits);
                    return bits;
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException ();
    }

    public override bool Equals(object obj)
    {
        var other = obj as BitSet;
        // Compares word values position by position, so words in a different
        // order do not compare equal.
        if (other != null)
            return 
                m_bits.Length == other.m_bits.Length &&
                m_bits.SequenceEqual(other.m_bits);
        else
            return base.Equals(obj);
    }

    public override int GetHashCode() {
        var hash = new HashCode();
        // Hash depends on word order and count.
        foreach (var x in m_bits) hash.Add(x);
        return hash.ToHashCode();
    }

    public override string ToString ()
    {
        return bitsString;
    }

    public static bool operator==(BitSet obj1, BitSet obj2)
    {
        if (ReferenceEquals(obj1, obj2))
            return true;

        if (ReferenceEquals(obj1, null))
            return false;

        if (ReferenceEquals(obj2, null))
            return false;

        return obj1.Equals(obj2);
    }

    public static bool operator !=(BitSet obj1, BitSet obj2)
    {
        return !(obj1 == obj2);
    }
}
