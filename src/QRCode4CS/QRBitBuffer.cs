/*
 * Packs a growing bit sequence into a list of ints, eight bits per element, with the first bit in
 * the 0x80 position. Put and PutBit append at the end, and Get reads a bit back by its position.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QRCode4CS
{
    public class QRBitBuffer
    {
        internal List<int> m_buffer = new List<int>();
        private int m_length;

        public bool Get(int index)
        {
            long lIndex = Convert.ToInt64(index / 8);
            return ((Convert.ToUInt32(this.m_buffer[(int)lIndex]) >>
                     (7 - index % 8)) & 1) == 1;
        }

        public void Put(int num, int length)
        {
            for (int i = 0; i < length; i++)
            {
                // Writes the low length bits of num from the highest down, so Put(5, 3) appends 1,
                // 0, 1.
                this.PutBit(((Convert.ToUInt32(num) >>
                              (length - i - 1)) & 1) == 1);
            }
        }

        public  int GetLengthInBits()
        {
            return m_length;
        }

        public  void PutBit(bool bit)
        {
            long lBufIndex = m_length/8;

            // A new zero element starts each byte, so a zero bit only advances m_length.
            if (this.m_buffer.Count <= lBufIndex)
            {
                this.m_buffer.Add(0);
            }
            if (bit)
            {
                this.m_buffer[(int)lBufIndex] |= (int)(Convert.ToUInt32(0x80) >> (int)(m_length % 8));
            }
            
            this.m_length++;
        }
    }
}
