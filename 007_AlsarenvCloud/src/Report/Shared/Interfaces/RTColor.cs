/*
 * Four-byte colour value for reports made of alpha, red, green and blue channels, each 0 to 255.
 * The channels are set through the constructor, and their private setters keep code outside the
 * struct from changing them. The Serializable, JsonObject and DataContract attributes mark it for
 * binary, Json.NET and data-contract serialization, with the four channels as its data members.
 * Equality and hashing both read exactly these four bytes, so any two instances built from the
 * same bytes compare equal and hash alike, whatever preset name they came from. The named presets
 * are static readonly values: a read hands back a copy, and the fields themselves can't be
 * reassigned.
 */
using System;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Report.Shared.Interfaces
{
    [Serializable]
    [JsonObject]
    [DataContract(Namespace = "")]
    public struct RTColor : IEquatable<RTColor>
    {
        /// <summary>
        /// Alpha channel, first in the constructor's (a, r, g, b) order. The private setter means a
        /// value is fixed once the constructor has run, as far as outside code is concerned.
        /// </summary>
        [DataMember]
        public byte A { get; private set; }

        /// <summary>
        /// Red, green and blue follow alpha in the same order as the constructor's arguments.
        /// </summary>
        [DataMember]
        public byte R { get; private set; }

        [DataMember]
        public byte G { get; private set; }

        [DataMember]
        public byte B { get; private set; }

        /// <summary>
        /// Arguments go alpha first, then red, green and blue. For example, new RTColor(0xFF, 0x00,
        /// 0x00, 0x80) equals Navy, while passing (0x80, 0x00, 0x00, 0xFF) instead yields alpha
        /// 0x80 with full blue, which matches no preset. The struct's parameterless default leaves
        /// all four channels at zero.
        /// </summary>
        public RTColor(byte a, byte r, byte g, byte b)
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }

        /// <summary>
        /// Compares all four channels including alpha, so colours that differ only in transparency
        /// are unequal: Transparent (00,FF,FF,FF) and White (FF,FF,FF,FF) fail here. Names play no
        /// part, so Aqua and Cyan, built from identical bytes, pass.
        /// </summary>
        public bool Equals(RTColor other)
        {
            return A == other.A && R == other.R && G == other.G && B == other.B;
        }

        /// <summary>
        /// Boxed path: null, or any object that isn't an RTColor, gives false. Otherwise the value
        /// is unboxed and compared channel by channel through the typed overload.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            return obj is RTColor && Equals((RTColor)obj);
        }

        /// <summary>
        /// Folds the channels in the order A, R, G, B, multiplying the running value by 397 and
        /// XOR-ing in the next byte's hash, which for a byte is its own value. For Transparent: 0,
        /// then 0×397 xor 255 = 255, then 255×397 xor 255 = 101260, then 101260×397 xor 255 =
        /// 40200419. Equal colours feed in identical bytes, so they hash alike, as Equals requires.
        /// </summary>
        public override int GetHashCode()
        {
            // Later multiplications can pass Int32.MaxValue; for Black's bytes (FF,00,00,00) this
            // happens at the third multiply. Unchecked lets the result wrap instead of throwing,
            // even when the project turns overflow checking on.
            unchecked
            {
                var hashCode = A.GetHashCode();
                hashCode = (hashCode * 397) ^ R.GetHashCode();
                hashCode = (hashCode * 397) ^ G.GetHashCode();
                hashCode = (hashCode * 397) ^ B.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// The named presets follow in alphabetical order of name, each passed to the constructor
        /// as (alpha, red, green, blue), and most of them use alpha 0xFF. Because equality ignores
        /// names, the list is a set of byte values with some aliases rather than a list of unique
        /// keys.
        /// </summary>
        public static readonly RTColor AliceBlue = new RTColor(0xFF, 0xF0, 0xF8, 0xFF);
        public static readonly RTColor AntiqueWhite = new RTColor(0xFF, 0xFA, 0xEB, 0xD7);
        /// <summary>
        /// Same four bytes as Cyan, so Aqua.Equals(Cyan) is true and both hash alike; a dictionary
        /// keyed by RTColor keeps one entry for the pair.
        /// </summary>
        public static readonly RTColor Aqua = new RTColor(0xFF, 0x00, 0xFF, 0xFF);
        public static readonly RTColor Aquamarine = new RTColor(0xFF, 0x7F, 0xFF, 0xD4);
        public static readonly RTColor Azure = new RTColor(0xFF, 0xF0, 0xFF, 0xFF);
        public static readonly RTColor Beige = new RTColor(0xFF, 0xF5, 0xF5, 0xDC);
        public static readonly RTColor Bisque = new RTColor(0xFF, 0xFF, 0xE4, 0xC4);
        /// <summary>
        /// Opaque, with all three colour channels at zero. default(RTColor) also has alpha zero, so
        /// it equals neither Black nor Transparent.
        /// </summary>
        public static readonly RTColor Black = new RTColor(0xFF, 0x00, 0x00, 0x00);
        public static readonly RTColor BlanchedAlmond = new RTColor(0xFF, 0xFF, 0xEB, 0xCD);
        public static readonly RTColor Blue = new RTColor(0xFF, 0x00, 0x00, 0xFF);
        public static readonly RTColor BlueViolet = new RTColor(0xFF, 0x8A, 0x2B, 0xE2);
        public static readonly RTColor Brown = new RTColor(0xFF, 0xA5, 0x2A, 0x2A);
        public static readonly RTColor BurlyWood = new RTColor(0xF4, 0xDE, 0xB8, 0x87);
        public static readonly RTColor CadetBlue = new RTColor(0xFF, 0x5F, 0x9E, 0xA0);
        public static readonly RTColor Chartreuse = new RTColor(0xFF, 0x7F, 0xFF, 0x00);
        public static readonly RTColor Chocolate = new RTColor(0xFF, 0xD2, 0x69, 0x1E);
        public static readonly RTColor Coral = new RTColor(0xFF, 0xFF, 0x7F, 0x50);
        public static readonly RTColor CornflowerBlue = new RTColor(0xFF, 0x64, 0x95, 0xED);
        public static readonly RTColor Cornsilk = new RTColor(0xFF, 0xFF, 0xF8, 0xDC);
        public static readonly RTColor Crimson = new RTColor(0xFF, 0xDC, 0x14, 0x3C);
        /// <summary>
        /// Alias of Aqua by value.
        /// </summary>
        public static readonly RTColor Cyan = new RTColor(0xFF, 0x00, 0xFF, 0xFF);
        public static readonly RTColor DarkBlue = new RTColor(0xFF, 0x00, 0x00, 0x8B);
        public static readonly RTColor DarkCyan = new RTColor(0xFF, 0x00, 0x8B, 0x8B);
        public static readonly RTColor DarkGoldenrod = new RTColor(0xFF, 0xB8, 0x86, 0x0B);
        /// <summary>
        /// Its channels (0xA9) sit above Gray's 0x80 and below Silver's 0xC0, so sorting shades by
        /// name and sorting them by byte value give different orders.
        /// </summary>
        public static readonly RTColor DarkGray = new RTColor(0xFF, 0xA9, 0xA9, 0xA9);
        public static readonly RTColor DarkGreen = new RTColor(0xFF, 0x00, 0x64, 0x00);
        public static readonly RTColor DarkKhaki = new RTColor(0xFF, 0xBD, 0xB7, 0x6B);
        public static readonly RTColor DarkMagenta = new RTColor(0xFF, 0x8B, 0x00, 0x8B);
        public static readonly RTColor DarkOliveGreen = new RTColor(0xFF, 0x55, 0x6B, 0x2F);
        public static readonly RTColor DarkOrange = new RTColor(0xFF, 0xFF, 0x95, 0x00);
        public static readonly RTColor DarkOrchid = new RTColor(0xFF, 0x99, 0x32, 0xCC);
        public static readonly RTColor DarkRed = new RTColor(0xFF, 0x8B, 0x00, 0x00);
        public static readonly RTColor DarkSalmon = new RTColor(0xFF, 0xE9, 0x96, 0x7A);
        public static readonly RTColor DarkSeaGreen = new RTColor(0xFF, 0x8F, 0xBC, 0x8F);
        public static readonly RTColor DarkSlateBlue = new RTColor(0xFF, 0x48, 0x3D, 0x8B);
        public static readonly RTColor DarkSlateGray = new RTColor(0xFF, 0x2F, 0x4F, 0x4F);
        public static readonly RTColor DarkTurquoise = new RTColor(0xFF, 0x00, 0xCE, 0xCE);
        public static readonly RTColor DarkViolet = new RTColor(0xFF, 0x94, 0x00, 0xD3);
        public static readonly RTColor DeepPink = new RTColor(0xFF, 0xFF, 0x14, 0x93);
        public static readonly RTColor DeepSkyBlue = new RTColor(0xFF, 0x00, 0xBF, 0xFF);
        public static readonly RTColor DimGray = new RTColor(0xFF, 0x69, 0x69, 0x69);
        public static readonly RTColor DodgerBlue = new RTColor(0xFF, 0x1E, 0x90, 0xFF);
        public static readonly RTColor Firebrick = new RTColor(0xFF, 0xB2, 0x22, 0x22);
        public static readonly RTColor FloralWhite = new RTColor(0xFF, 0xFF, 0xFA, 0xF0);
        public static readonly RTColor ForestGreen = new RTColor(0xFF, 0x22, 0x8B, 0x22);
        /// <summary>
        /// Same bytes as Magenta, so the two compare equal.
        /// </summary>
        public static readonly RTColor Fuchsia = new RTColor(0xFF, 0xFF, 0x00, 0xFF);
        public static readonly RTColor Gainsboro = new RTColor(0xFF, 0xDC, 0xDC, 0xDC);
        public static readonly RTColor GhostWhite = new RTColor(0xFF, 0xF8, 0xF8, 0xFF);
        public static readonly RTColor Gold = new RTColor(0xFF, 0xFF, 0xD7, 0x00);
        public static readonly RTColor Goldenrod = new RTColor(0xFF, 0xDA, 0xA5, 0x20);
        public static readonly RTColor Gray = new RTColor(0xFF, 0x80, 0x80, 0x80);
        /// <summary>
        /// Its green channel is 0x80, half of Lime's 0xFF; Lime is the preset with full green and
        /// zero red and blue.
        /// </summary>
        public static readonly RTColor Green = new RTColor(0xFF, 0x00, 0x80, 0x00);
        public static readonly RTColor GreenYellow = new RTColor(0xFF, 0xAD, 0xFF, 0x2F);
        public static readonly RTColor Honeydew = new RTColor(0xFF, 0xF0, 0xFF, 0xF0);
        public static readonly RTColor HotPink = new RTColor(0xFF, 0xFF, 0x69, 0xB4);
        public static readonly RTColor IndianRed = new RTColor(0xFF, 0xCD, 0x5C, 0x5C);
        public static readonly RTColor Indigo = new RTColor(0xFF, 0x4B, 0x00, 0x82);
        public static readonly RTColor Ivory = new RTColor(0xFF, 0xFF, 0xFF, 0xF0);
        public static readonly RTColor Khaki = new RTColor(0xFF, 0xF0, 0xE6, 0x8C);
        public static readonly RTColor Lavender = new RTColor(0xFF, 0xE6, 0xE6, 0xFA);
        public static readonly RTColor LavenderBlush = new RTColor(0xFF, 0xFF, 0xF0, 0xF5);
        public static readonly RTColor LawnGreen = new RTColor(0xFF, 0x7C, 0xFC, 0x00);
        public static readonly RTColor LemonChiffon = new RTColor(0xFF, 0xFF, 0xFA, 0xCD);
        public static readonly RTColor LightBlue = new RTColor(0xFF, 0xAD, 0xD8, 0xE6);
        public static readonly RTColor LightCoral = new RTColor(0xFF, 0xF0, 0x80, 0x80);
        public static readonly RTColor LightCyan = new RTColor(0xFF, 0xE0, 0xFF, 0xFF);
        public static readonly RTColor LightGoldenrodYellow = new RTColor(0xFF, 0xFA, 0xFA, 0xD2);
        public static readonly RTColor LightGray = new RTColor(0xFF, 0xD3, 0xD3, 0xD3);
        public static readonly RTColor LightGreen = new RTColor(0xFF, 0x90, 0xEE, 0x90);
        public static readonly RTColor LightPink = new RTColor(0xFF, 0xFF, 0xB6, 0xC1);
        public static readonly RTColor LightSalmon = new RTColor(0xFF, 0xFF, 0xA0, 0x7A);
        public static readonly RTColor LightSeaGreen = new RTColor(0xFF, 0x20, 0xB2, 0xAA);
        public static readonly RTColor LightSkyBlue = new RTColor(0xFF, 0x87, 0xCE, 0xFA);
        public static readonly RTColor LightSlateGray = new RTColor(0xFF, 0x77, 0x88, 0x99);
        public static readonly RTColor LightSteelBlue = new RTColor(0xFF, 0xB0, 0xC4, 0xDE);
        public static readonly RTColor LightYellow = new RTColor(0xFF, 0xFF, 0xFF, 0xE0);
        public static readonly RTColor Lime = new RTColor(0xFF, 0x00, 0xFF, 0x00);
        public static readonly RTColor LimeGreen = new RTColor(0xFF, 0x32, 0xCD, 0x32);
        public static readonly RTColor Linen = new RTColor(0xFF, 0xFA, 0xF0, 0xE6);
        public static readonly RTColor Magenta = new RTColor(0xFF, 0xFF, 0x00, 0xFF);
        public static readonly RTColor Maroon = new RTColor(0xFF, 0x80, 0x00, 0x00);
        public static readonly RTColor MediumAquamarine = new RTColor(0xFF, 0x66, 0xCD, 0xAA);
        public static readonly RTColor MediumBlue = new RTColor(0xFF, 0x00, 0x00, 0xCD);
        public static readonly RTColor MediumOrchid = new RTColor(0xFF, 0xBA, 0x55, 0xD3);
        public static readonly RTColor MediumPurple = new RTColor(0xFF, 0x93, 0x70, 0xDB);
        public static readonly RTColor MediumSeaGreen = new RTColor(0xFF, 0x3C, 0xB3, 0x71);
        public static readonly RTColor MediumSlateBlue = new RTColor(0xFF, 0x7B, 0x68, 0xEE);
        public static readonly RTColor MediumSpringGreen = new RTColor(0xFF, 0x00, 0xFA, 0x9A);
        public static readonly RTColor MediumTurquoise = new RTColor(0xFF, 0x48, 0xD1, 0xCC);
        public static readonly RTColor MediumVioletRed = new RTColor(0xFF, 0xC7, 0x15, 0x85);
        public static readonly RTColor MidnightBlue = new RTColor(0xFF, 0x19, 0x19, 0x70);
        public static readonly RTColor MintCream = new RTColor(0xFF, 0xF5, 0xFF, 0xFA);
        public static readonly RTColor MistyRose = new RTColor(0xFF, 0xFF, 0xE4, 0xE1);
        public static readonly RTColor Moccasin = new RTColor(0xFF, 0xFF, 0xE4, 0xB5);
        public static readonly RTColor NavajoWhite = new RTColor(0xFF, 0xFF, 0xDE, 0xAD);
        /// <summary>
        /// Blue at 0x80 and nothing else; DarkBlue (0x8B) and MediumBlue (0xCD) have the same shape
        /// at higher levels.
        /// </summary>
        public static readonly RTColor Navy = new RTColor(0xFF, 0x00, 0x00, 0x80);
        public static readonly RTColor OldLace = new RTColor(0xFF, 0xFD, 0xF5, 0xE6);
        public static readonly RTColor Olive = new RTColor(0xFF, 0x80, 0x80, 0x00);
        public static readonly RTColor OliveDrab = new RTColor(0xFF, 0x6B, 0x8E, 0x23);
        public static readonly RTColor Orange = new RTColor(0xFF, 0xFF, 0xA5, 0x00);
        public static readonly RTColor OrangeRed = new RTColor(0xFF, 0xFF, 0x45, 0x00);
        public static readonly RTColor Orchid = new RTColor(0xFF, 0xDA, 0x70, 0xD6);
        public static readonly RTColor PaleGoldenrod = new RTColor(0xFF, 0xEE, 0xE8, 0xAA);
        public static readonly RTColor PaleGreen = new RTColor(0xFF, 0x98, 0xFB, 0x98);
        public static readonly RTColor PaleTurquoise = new RTColor(0xFF, 0xAF, 0xEE, 0xEE);
        public static readonly RTColor PaleVioletRed = new RTColor(0xFF, 0xDB, 0x70, 0x93);
        public static readonly RTColor PapayaWhip = new RTColor(0xFF, 0xFF, 0xEF, 0xD5);
        public static readonly RTColor PeachPuff = new RTColor(0xFF, 0xFF, 0xDA, 0xB9);
        public static readonly RTColor Peru = new RTColor(0xFF, 0xCD, 0x85, 0x3F);
        public static readonly RTColor Pink = new RTColor(0xFF, 0xFF, 0xC0, 0xCB);
        public static readonly RTColor Plum = new RTColor(0xFF, 0xDD, 0xA0, 0xDD);
        public static readonly RTColor PowderBlue = new RTColor(0xFF, 0xB0, 0xE0, 0xE6);
        public static readonly RTColor Purple = new RTColor(0xFF, 0x80, 0x00, 0x80);
        /// <summary>
        /// Full red and nothing else. Together with Lime and Blue, it forms the three opaque
        /// presets that have a single colour channel at 0xFF.
        /// </summary>
        public static readonly RTColor Red = new RTColor(0xFF, 0xFF, 0x00, 0x00);
        public static readonly RTColor RosyBrown = new RTColor(0xFF, 0xBC, 0x8F, 0x8F);
        public static readonly RTColor RoyalBlue = new RTColor(0xFF, 0x41, 0x69, 0xE1);
        public static readonly RTColor SaddleBrown = new RTColor(0xFF, 0x8B, 0x45, 0x13);
        public static readonly RTColor Salmon = new RTColor(0xFF, 0xFA, 0x80, 0x72);
        public static readonly RTColor SandyBrown = new RTColor(0xFF, 0xF4, 0xA4, 0x60);
        public static readonly RTColor SeaGreen = new RTColor(0xFF, 0x2E, 0x8B, 0x57);
        public static readonly RTColor SeaShell = new RTColor(0xFF, 0xFF, 0xF5, 0xEE);
        public static readonly RTColor Sienna = new RTColor(0xFF, 0xA0, 0x52, 0x2D);
        public static readonly RTColor Silver = new RTColor(0xFF, 0xC0, 0xC0, 0xC0);
        public static readonly RTColor SkyBlue = new RTColor(0xFF, 0x87, 0xCE, 0xEB);
        public static readonly RTColor SlateBlue = new RTColor(0xFF, 0x6A, 0x5A, 0xCD);
        public static readonly RTColor SlateGray = new RTColor(0xFF, 0x70, 0x80, 0x90);
        public static readonly RTColor Snow = new RTColor(0xFF, 0xFF, 0xFA, 0xFA);
        public static readonly RTColor SpringGreen = new RTColor(0xFF, 0x00, 0xFF, 0x7F);
        public static readonly RTColor SteelBlue = new RTColor(0xFF, 0x46, 0x82, 0xB4);
        public static readonly RTColor Tan = new RTColor(0xFF, 0xD2, 0xB4, 0x8C);
        public static readonly RTColor Teal = new RTColor(0xFF, 0x00, 0x80, 0x80);
        public static readonly RTColor Thistle = new RTColor(0xFF, 0xD8, 0xBF, 0xD8);
        public static readonly RTColor Tomato = new RTColor(0xFF, 0xFF, 0x63, 0x47);
        /// <summary>
        /// The only preset with alpha 0x00. Its colour bytes are white, so it differs from White
        /// only in alpha, and by the trace above it hashes to 40200419.
        /// </summary>
        public static readonly RTColor Transparent = new RTColor(0x00, 0xFF, 0xFF, 0xFF);
        public static readonly RTColor Turquoise = new RTColor(0xFF, 0x40, 0xE0, 0xD0);
        public static readonly RTColor Violet = new RTColor(0xFF, 0xEE, 0x82, 0xEE);
        public static readonly RTColor Wheat = new RTColor(0xFF, 0xF5, 0xDE, 0xB3);
        /// <summary>
        /// All four bytes are 0xFF, the highest value each channel can hold.
        /// </summary>
        public static readonly RTColor White = new RTColor(0xFF, 0xFF, 0xFF, 0xFF);
        public static readonly RTColor WhiteSmoke = new RTColor(0xFF, 0xF5, 0xF5, 0xF5);
        /// <summary>
        /// Red and green full, blue zero; Olive uses the same mix at 0x80.
        /// </summary>
        public static readonly RTColor Yellow = new RTColor(0xFF, 0xFF, 0xFF, 0x00);
        public static readonly RTColor YellowGreen = new RTColor(0xFF, 0x9A, 0xCD, 0x32);
    }
}
