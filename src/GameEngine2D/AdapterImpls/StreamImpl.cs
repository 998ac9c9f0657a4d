/*
 * Reads big-endian binary values from a file under Content/resources/. The constructor opens the
 * file, and every read method then takes bytes in order from one shared BinaryReader, so the calls
 * must follow the file's layout exactly.
 */
using System;
using System.IO;
using com.alrania.engine.adapters;

namespace GameEngine2D.AdapterImpls {
	internal class StreamImpl : com.alrania.engine.adapters.Stream {
		private StreamReader file;
		private BinaryReader baseStream;

		public StreamImpl (string filename)
		{
			Console.WriteLine("StreamImpl: {0} ", filename);
			
			try {
				file = new StreamReader("Content/resources/" + filename);
				baseStream = new BinaryReader(file.BaseStream);
			} catch (Exception) {
				
			}
			
		}

		public int readInt()
		{
			int b4 = baseStream.ReadByte();
			int b3 = baseStream.ReadByte();
			int b2 = baseStream.ReadByte();
			int b1 = baseStream.ReadByte();
			
			// The first byte read is the most significant one. For example, the bytes 00 00 01 02
			// give 258.
			int i = b1 | b2 << 8 | b3 << 16 | b4 << 24;
			
			return i;
		}

		public unsafe float readFloat() {
			int b4 = baseStream.ReadByte();
			int b3 = baseStream.ReadByte();
			int b2 = baseStream.ReadByte();
			int b1 = baseStream.ReadByte();

			uint i = (uint) (b1 | b2 << 8 | b3 << 16 | b4 << 24);

			// Reinterprets the assembled bits as an IEEE 754 float; it does not convert the
			// integer's value.
			return *((float*) (&i));
		}

		public string readString()
		{
			int b1 = baseStream.ReadByte();
			int b2 = baseStream.ReadByte();
			// The length is a two-byte big-endian prefix, so 00 05 means five characters. Each
			// following byte becomes one char, so only single-byte characters come through intact.
			int stringLength = b2 | b1 << 8;
			
			char[] chars = new char[stringLength];
			for (int index = 0; index < stringLength; index++) {
				chars[index] = (char)baseStream.ReadByte();
			}
			
			return new string(chars);
		}

		public void close()
		{
			baseStream.Close();
		}

		public string getName () {
			return "";
		}

	}
}
