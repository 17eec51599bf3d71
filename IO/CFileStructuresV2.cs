using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace Bradanor.SA.IO
{
    /// <summary>
    /// Plain container of thirteen untyped slots, all null on construction; it is only ever
    /// populated through serialization.
    /// </summary>
    [Serializable]
    internal class ViewInfo
    {
        public object obj1 = null;
        public object obj2 = null;
        public object obj3 = null;
        public object obj4 = null;
        public object obj5 = null;
        public object obj6 = null;
        public object obj7 = null;
        public object obj8 = null;
        public object obj9 = null;
        public object obj10 = null;
        public object obj11 = null;
        public object obj12 = null;
        public object obj13 = null;
    };

    /// <summary>
    /// Surrogate that turns serialization of ViewInfo into a no-op in both directions.
    /// </summary>
    internal class ViewInfoSurrogate : ISerializationSurrogate
    {
        /// <summary>
        /// Adds nothing to info, so serializing a ViewInfo through this surrogate records no field
        /// values.
        /// </summary>
        public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
        {
        }

        /// <summary>
        /// Reads nothing from info and hands back the instance it was given, so any stored values
        /// are dropped.
        /// </summary>
        public Object SetObjectData(Object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
        {
            return obj;
        }
    }

    /// <summary>
    /// Sorted key/value list that also carries eight untyped slots, all null on construction.
    /// </summary>
    [Serializable]
    internal class KeyPoints : System.Collections.SortedList
    {
        public object obj1 = null;
        public object obj2 = null;
        public object obj3 = null;
        public object obj4 = null;
        public object obj5 = null;
        public object obj6 = null;
        public object obj7 = null;
        public object obj8 = null;
    };

    /// <summary>
    /// Mirrors ViewInfoSurrogate: neither method touches info, so the list entries and the eight
    /// slots are neither written nor read back.
    /// </summary>
    internal class KeyPointsSurrogate : ISerializationSurrogate
    {
        public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
        {
        }

        public Object SetObjectData(Object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
        {
            return obj;
        }
    }

    /// <summary>
    /// Describes one part by an integer type, eight subtypes and a level frame (level_type plus x
    /// and y bounds). It can be filled from an older raw binary layout, serialized by name, and
    /// turned into a localized label.
    /// </summary>
    [Serializable]
    [XmlRootAttribute("SPartInfo", Namespace = "", IsNullable = false)]
    public class SPartInfo : ISerializable
	{
        /// <summary>
        /// Fixed length of subtype; both the constructor and OldLoadFromStream loop exactly this
        /// many times.
        /// </summary>
        private const int PI_SUBTYPE_COUNT = 8;

		public int      type;
		public int[]    subtype;
		public int      level_type;
		public float    level_x1;
		public float    level_x2;
		public float    level_x3;
		public float    level_x4;
		public float    level_x5;
		public float    level_x6;
		public float    level_y1;
		public float    level_y2;

		public int      reserved0;
		public int      reserved1;
        public int      reserved2;

        /// <summary>
        /// Every subtype slot starts as the undefined subtype and level_type as the undefined
        /// level; the float bounds and reserved values start at zero.
        /// </summary>
        public SPartInfo(int epiType)
        {
            this.type = epiType;
            this.subtype = new int[PI_SUBTYPE_COUNT];
            for (int i = 0; i < PI_SUBTYPE_COUNT; i++)
                this.subtype[i] = (int)EpiSubtypes.PitUndefinedSubtype;
            this.level_type = (int)EpiOriginLevels.PilUndefined;
            this.level_x1 = 0;
            this.level_x2 = 0;
            this.level_y1 = 0;
            this.level_y2 = 0;
            this.reserved0 = 0;
            this.reserved1 = 0;
            this.reserved2 = 0;
        }

        /// <summary>
        /// Reads fifteen consecutive 32-bit integers (60 bytes) from the stream's current position
        /// and leaves the stream advanced past them. Any exception, such as end of stream or a null
        /// subtype array, returns false, but fields already assigned keep their new values.
        /// </summary>
        public bool OldLoadFromStream(System.IO.FileStream fs)
        {
            if (fs == null || !fs.CanRead) return false;

            try {
                if (null != fs && fs.CanRead)
                {
                    // The reader is not disposed, so the stream stays open for the caller to keep
                    // reading.
                    System.IO.BinaryReader reader = new System.IO.BinaryReader(fs);
                    this.type = reader.ReadInt32();
                    // Fills the existing subtype array in place, so it must already hold at least
                    // eight slots.
                    for (int i = 0; i < PI_SUBTYPE_COUNT; i++)
                        this.subtype[i] = reader.ReadInt32();
                    this.level_type = reader.ReadInt32();
                    // This layout stores a single integer y level, which becomes both y bounds: a
                    // stored 120 gives level_y1 = level_y2 = 120.
                    int y_level = reader.ReadInt32();
                    this.level_y1 = y_level;
                    this.level_y2 = y_level;
                    // The x bounds are stored as integers and widened to float here.
                    this.level_x1 = reader.ReadInt32();
                    this.level_x2 = reader.ReadInt32();
                    this.reserved0 = reader.ReadInt32();
                    this.reserved1 = reader.ReadInt32();
                    this.reserved2 = reader.ReadInt32();
                    return true;
                }
            } catch {}

            return false;
        }

        /// <summary>
        /// A null localizer gives an empty string. Otherwise the type picks the text key, and any
        /// unlisted type maps to the undefined label.
        /// </summary>
        public string ToString(Localizer localizer)
        {
            if (null == localizer) return string.Empty;
            switch ((EpiTypes)this.type) {
                case EpiTypes.PitHair:
                    // Only hair consults subtype[0]: female and children get their own labels, and
                    // every other subtype, including undefined, falls to the male label.
                    switch ((EpiSubtypes)this.subtype[0]) {
                        case EpiSubtypes.PitFemale:
                            return localizer.GetString(XmlNodes.HairFemale);
                        case EpiSubtypes.PitChildren:
                            return localizer.GetString(XmlNodes.HairChild);
                        default:
                            return localizer.GetString(XmlNodes.HairMale);
                    }
                case EpiTypes.PitBeard: return localizer.GetString(XmlNodes.Beard);
                case EpiTypes.PitAccess: return localizer.GetString(XmlNodes.Access);
                case EpiTypes.PitNecklace: return localizer.GetString(XmlNodes.Necklace);
                case EpiTypes.PitEyelash: return localizer.GetString(XmlNodes.Eyelash);
                case EpiTypes.PitEarRing: return localizer.GetString(XmlNodes.EarRing);
                case EpiTypes.PitEyebrow: return localizer.GetString(XmlNodes.Eyebrow);
                case EpiTypes.PitEeyeshade: return localizer.GetString(XmlNodes.Eyeshade);
                case EpiTypes.PitGlasses: return localizer.GetString(XmlNodes.Glasses);
                case EpiTypes.PitHat: return localizer.GetString(XmlNodes.Hat);
                case EpiTypes.PitLens: return localizer.GetString(XmlNodes.Lens);
                case EpiTypes.PitLips: return localizer.GetString(XmlNodes.Lips);
                case EpiTypes.PitRouge: return localizer.GetString(XmlNodes.Rouge);
                default: return localizer.GetString(XmlNodes.Undefined);
            }
        }

        /// <summary>
        /// The static Is… helpers compare the type field of info directly, so a null info throws
        /// NullReferenceException.
        /// </summary>
        public static bool IsUndefined(SPartInfo info)
        {
            return info.type == (int)EpiTypes.PitUndefined;
        }

        public bool IsUndefined()
        {
            return type == (int)EpiTypes.PitUndefined;
        }
		
		public bool IsLens()
		{
			return type == (int)EpiTypes.PitLens;
		}

        public bool IsLips()
        {
            return type == (int)EpiTypes.PitLips;
        }

        public static bool IsHair(SPartInfo info)
		{
			return info.type == (int)EpiTypes.PitHair;
		}

        public bool IsHair()
        {
            return type == (int)EpiTypes.PitHair;
        }

        public bool IsRouge()
        {
            return type == (int)EpiTypes.PitRouge;
        }

        public bool IsBeard()
		{
			return type == (int)EpiTypes.PitBeard;
		}

        public static bool IsBeard(SPartInfo info)
        {
            return info.type == (int)EpiTypes.PitBeard;
        }

		public bool IsAccessor()
		{
			return type == (int)EpiTypes.PitAccess;
		}

        public bool IsNecklace()
        {
            return type == (int)EpiTypes.PitNecklace;
        }

        public bool IsHat()
		{
			return type == (int)EpiTypes.PitHat;
		}

        public bool IsGlasses()
        {
            return type == (int)EpiTypes.PitGlasses;
        }

        public static bool IsEarRing(SPartInfo info)
        {
            return info.type == (int)EpiTypes.PitEarRing;
        }

        public bool IsEarRing()
        {
            return type == (int)EpiTypes.PitEarRing;
        }

        public static bool IsEeyeshade(SPartInfo info)
		{
			return info.type == (int)EpiTypes.PitEeyeshade;
		}

        public bool IsEeyeshade()
        {
            return type == (int)EpiTypes.PitEeyeshade;
        }

        // Deserialization constructor.
        protected SPartInfo(SerializationInfo info, StreamingContext context)
        {
            // Reads values by the same names that GetObjectData writes; a missing name throws.
            this.type = info.GetInt32("type");
            this.subtype = (int[]) info.GetValue("subtype", typeof(int[]));
            this.level_type = info.GetInt32("level_type");
            this.level_x1 = info.GetSingle("level_x1");
            this.level_x2 = info.GetSingle("level_x2");
            this.reserved0 = info.GetInt32("reserved0");
            this.reserved1 = info.GetInt32("reserved1");
            this.reserved2 = info.GetInt32("reserved2");

            // The four outer x bounds are never serialized, so every deserialized instance gets
            // these fixed values.
            this.level_x3 = -54f;
            this.level_x4 = 47f;
            this.level_x5 = -42f;
            this.level_x6 = 40f;

            try {
                // The y bounds written by GetObjectData are read first. Data that lacks them falls
                // into the catch and is rebuilt from a single "level_y" value.
                this.level_y1 = info.GetSingle("level_y1");
                this.level_y2 = info.GetSingle("level_y2");
            } catch {
                // The fallback sets reserved2 to 1, replacing the value read above. With
                // level_type first and level_y = 200, x1 = 10 and x2 = 50, the result is y1 = 200,
                // y2 = 305, x1 = -85 and x2 = 145. With level_type second, y2 = 200 and y1 = 100,
                // and x is widened by 120 on the left and 105 on the right. Any other level_type
                // leaves both y bounds at zero.
                int yl = info.GetInt32("level_y");
                this.reserved2 = 1;
                if (this.level_type == (int)EpiOriginLevels.PilFirst) {
                    this.level_y1 = yl;
                    this.level_y2 = yl + 105;
                    this.level_x1 -= 95f;
                    this.level_x2 += 95f;
                } else if (this.level_type == (int)EpiOriginLevels.PilSecond) {
                    this.level_y2 = yl;
                    this.level_y1 = yl - 100;
                    this.level_x1 -= 120f;
                    this.level_x2 += 105f;
                }
            }
		}

        /// <summary>
        /// Writes both y bounds, so data produced here always takes the non-fallback path on load.
        /// level_x3 through level_x6 are not written.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("type", this.type);
            info.AddValue("subtype", this.subtype);
            info.AddValue("level_type", this.level_type);
            info.AddValue("level_x1", this.level_x1);
            info.AddValue("level_x2", this.level_x2);
            info.AddValue("level_y1", this.level_y1);
            info.AddValue("level_y2", this.level_y2);

            info.AddValue("reserved0", this.reserved0);
            info.AddValue("reserved1", this.reserved1);
            info.AddValue("reserved2", this.reserved2);
        }
	};

    /// <summary>
    /// Header of the older part layout: a five-char title, a version, the types and offsets of two
    /// images, then the raw part info.
    /// </summary>
    public struct SHMFPHeader100
    {
        /// <summary>
        /// Its length alone sets the size of szTitle; the text itself is not copied into the field
        /// by the code here.
        /// </summary>
        private const string HM_FILE_PART_TITLE = "HMFP\0";
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public char[] szTitle;
        public int nVersion;
        public int nRGBImageType;
        public int nRGBImageOffset;
        public int nAImageType;
        public int nAImageOffset;
        public SPartInfo part_info;

        /// <summary>
        /// szTitle is left as five zero chars. With val = 0, the version becomes 100 and every type
        /// and offset is 0.
        /// </summary>
        public SHMFPHeader100(int val)
        {
            this.szTitle = new char[HM_FILE_PART_TITLE.Length];
            this.nVersion = val + 100;
            this.nRGBImageType = val;
            this.nAImageOffset = val;
            this.nAImageType = val;
            this.nRGBImageOffset = val;
            this.part_info = new SPartInfo(0);
        }

        /// <summary>
        /// As a struct method it updates this instance, so call it on a variable rather than a
        /// copy. A default-constructed header has a null part_info, which throws inside the try and
        /// returns false.
        /// </summary>
        public bool LoadFromStream(System.IO.FileStream fs)
        {
            if (fs == null || !fs.CanRead) return false;

            try {
                if (null != fs && fs.CanRead)
                {
                    System.IO.BinaryReader reader = new System.IO.BinaryReader(fs);
                    // Reads five chars using the reader's default encoding, so the number of bytes
                    // consumed depends on that encoding.
                    this.szTitle = reader.ReadChars(HM_FILE_PART_TITLE.Length);
                    this.nVersion = reader.ReadInt32();
                    this.nRGBImageType = reader.ReadInt32();
                    this.nRGBImageOffset = reader.ReadInt32();
                    this.nAImageType = reader.ReadInt32();
                    this.nAImageOffset = reader.ReadInt32();
                    // The part info follows immediately in the same stream, and its result becomes
                    // the result of the whole load.
                    return this.part_info.OldLoadFromStream(fs);
                }
            } catch {}

            return false;
        }        
    };

    /// <summary>
    /// Single-field header extension holding one image offset.
    /// </summary>
    public struct SHMFPHeader101
    {
        public int nAdditionalImagesOffset;

        public SHMFPHeader101(int val)
        {
            this.nAdditionalImagesOffset = val;
        }

        /// <summary>
        /// Reads one 32-bit integer from the current position and returns false on any failure.
        /// </summary>
        public bool LoadFromStream(System.IO.FileStream fs)
        {
            if (fs == null || !fs.CanRead) return false;

            try {
                if (null != fs && fs.CanRead)
                {
                    System.IO.BinaryReader reader = new System.IO.BinaryReader(fs);
                    this.nAdditionalImagesOffset = reader.ReadInt32();
                    return true;
                }
            } catch {}

            return false;
        }        
    };
}
