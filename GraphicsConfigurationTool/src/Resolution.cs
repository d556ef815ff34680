/*
 * Width and height pair that formats and parses as "WxH" (for example "1920x1080") and gives its
 * aspect ratio as width over height. Equality compares both dimensions, while the hash XORs them,
 * so 1920x1080 and 1080x1920 share a hash.
 */
using System;
using System.Linq;

namespace GraphicsConfigurationTool
{
	public struct Resolution
	{
		public uint Width;
		public uint Height;
		public Resolution(uint width, uint height)
		{
			Width = width;
			Height = height;
		}
		public override string ToString()
		{
			return Width.ToString() + 'x' + Height.ToString();
		}
		/// <summary>
		/// Fails, with r zeroed, unless s splits on 'x' into exactly two unsigned integers.
		/// </summary>
		public static bool TryParse(string s, out Resolution r)
		{
			var a = s.Split('x');
			if (a.Count() == 2)
			{
				uint w, h;
				if (uint.TryParse(a[0], out w) && uint.TryParse(a[1], out h))
				{
					r = new Resolution(w, h);
					return true;
				}
			}
			r = new Resolution();
			return false;
		}
		public float GetAspectRatio()
		{
			return (float)Width / Height;
		}

		public override bool Equals(object obj)
		{
			if (!(obj is Resolution)) { return false; }
			var other = (Resolution)obj;
			return Width == other.Width && Height == other.Height;
		}

		public override int GetHashCode()
		{
			return (int)(Width ^ Height);
		}
	}
}
