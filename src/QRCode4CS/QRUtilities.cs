/*
 * Builds polynomials whose coefficients are combined through QRMath's GLog and GExp, and
 * multiplies and reduces them. It also holds a byte-mode data segment and a zero-filled int list.
 * DataCache carries coefficients in and out: each QRPolynomial constructor copies one after
 * trimming leading zeros, and Multiply and Mod fill fresh DataCache instances and wrap them again.
 * Mod repeats until the remainder is shorter than the divisor. QR8bitByte writes its text into a
 * QRBitBuffer, eight bits per character.
 */
using System;
using System.Collections.Generic;

namespace QRCode4CS
{
  //---------------------------------------------------------------------
  // QRPolynomial
  //---------------------------------------------------------------------
  struct QRPolynomial
  {
    /// <summary>
    /// Coefficients with the leading term at index 0, which Mod reads through Get(0).
    /// </summary>
    int[] m_num;

    public QRPolynomial(DataCache num, int shift)
      : this()
    {
      if (num == null)
      {
        throw new Error();
      }
      // Skips leading zero coefficients, then leaves shift zeros at the end: for num [0, 0, 3, 5]
      // and shift 2, m_num becomes [3, 5, 0, 0]; an all-zero num yields just shift zeros.
      var offset = 0;
      while (offset < num.Count && num[offset] == 0)
      {
        offset += 1;
      }

      m_num = new int[num.Count - offset + shift];
      for (var i = 0; i < num.Count - offset; i++)
      {
        m_num[i] = num[i + offset];
      }
    }

    public int Get(int index)
    {
      return m_num[index];
    }

    public int GetLength()
    {
      return m_num.Length;
    }

    public QRPolynomial Multiply(QRPolynomial e)
    {
      // Product length is the sum of both lengths minus one; term i times term j lands at i + j
      // and is added by XOR, each product taken as GExp of the summed GLog values.
      var num = new DataCache(this.GetLength() + e.GetLength() - 1);

      for (int i = 0; i < this.GetLength(); i++)
      {
        for (int j = 0; j < e.GetLength(); j++)
        {
          num[i + j] ^= QRMath.GExp(QRMath.GLog(this.Get(i)) + QRMath.GLog(e.Get(j)));
        }
      }
      return new QRPolynomial(num, 0);
    }


    public QRPolynomial Mod(QRPolynomial e)
    {
      // Subtracting as Int64 keeps the difference from wrapping; a dividend shorter than the
      // divisor is returned as the remainder.
      if (Convert.ToInt64(this.GetLength()) - Convert.ToInt64(e.GetLength()) < 0)
      {
        return this;
      }
      // ratio is the GLog difference of the two leading coefficients and is added to each divisor
      // GLog before GExp; a lead that becomes zero is trimmed by the constructor, shortening the
      // dividend for the recursive call.
      var ratio = QRMath.GLog(this.Get(0)) - QRMath.GLog(e.Get(0));

      var num = new DataCache(this.GetLength());
      for (int i = 0; i < this.GetLength(); i++)
      {
        num[i] = this.Get(i);
      }

      for (int j = 0; j < e.GetLength(); j++)
      {
        num[j] ^= QRMath.GExp(QRMath.GLog(e.Get(j)) + ratio);
      }
      // recursive call
      return new QRPolynomial(num, 0).Mod(e);
    }
  }

  public struct QR8bitByte
  {
    public QRMode Mode { get; private set; }
    private string m_data { get; set; }

    public QR8bitByte(string data)
      : this()
    {
      m_data = data;
      Mode = QRMode.MODE_8BIT_BYTE;
    }

    public int Length
    {
      get
      {
        return m_data.Length;
      }
    }

    public void Write(QRBitBuffer buffer)
    {
      // Each char is cast to int and put as 8 bits; Length counts chars, not bytes.
      for (int i = 0; i < m_data.Length; i++)
      {
        buffer.Put((int)m_data[i], 8);
      }
    }
  }

  class DataCache : List<int>
  {
    /// <summary>
    /// Fills with zeros rather than only reserving space, so indexers such as num[i] work up to
    /// capacity - 1 at once; a plain List starts with Count 0.
    /// </summary>
    public DataCache(int capacity)
    {
      for (int i = 0; i < capacity; i++)
      {
        this.Add(0);
      }
    }

    public DataCache()
    {
    }
  }
}
