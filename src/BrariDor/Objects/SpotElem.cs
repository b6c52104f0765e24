using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using BrariDor.DataAccess;
using Solrovan.Sys;

namespace BrariDor.Objects
{
    /// <summary>
    /// One spot: a media item of the host's database, or an ELEM node of a schedule block.
    /// Spots compare by runtime, shortest first.
    /// </summary>
    public class SpotElem : IComparable, ICloneable
    {
        private const string MeltevanAttributeName = "Meltevan";

        private MediaItem mediaItem = new MediaItem();
        private List<UserAttribute> userAttributes = new List<UserAttribute>();

        public SpotElem()
        {
        }

        public SpotElem(MediaItem item)
            : this(item, null)
        {
        }

        /// <summary>
        /// With attrName, the spot's link to that MELTEVAN value gives its schedule order.
        /// </summary>
        public SpotElem(MediaItem item, string attrName)
        {
            mediaItem = item;
            MeltevanAttribName = attrName;
            userAttributes = item.UserAttributes.Select(x => new UserAttribute(x.Id, x.Name, x.Value, x.AttrValId, x.SchOrder)).ToList();
        }

        public MediaItem MediaItem
        {
            get { return mediaItem; }
        }

        public int SpotId
        {
            get { return mediaItem.Id; }
        }

        public string SpotName
        {
            get { return mediaItem.Name; }
        }

        public string FileName
        {
            get { return mediaItem.FileName; }
        }

        public int Freq
        {
            get { return mediaItem.Freq; }
        }

        public long StartThis
        {
            get { return mediaItem.StartThis; }
        }

        public long StartNext
        {
            get { return mediaItem.StartNext; }
        }

        /// <summary>
        /// The reference id that ties a spot of a support schedule to one of its main schedule.
        /// </summary>
        public string MeltevanIdRefrence
        {
            get { return mediaItem.MeltevanId; }
        }

        public string MeltevanAttribName { get; private set; }

        public List<UserAttribute> UserAttributes
        {
            get { return userAttributes; }
        }

        /// <summary>
        /// The link to the MELTEVAN value named MeltevanAttribName; null when there is none.
        /// </summary>
        public UserAttribute SchOrderAttribute
        {
            get
            {
                return MeltevanAttribName == null ? null
                    : userAttributes.FirstOrDefault(x => x.Name == MeltevanAttributeName && x.Value == MeltevanAttribName);
            }
        }

        public int MeltevanAttrId
        {
            get { return SchOrderAttribute == null ? 0 : SchOrderAttribute.AttrValId; }
        }

        /// <summary>
        /// Seconds: the samples less roll-in, roll-out and start offsets over the sample rate,
        /// or the size in ms when that gives nothing.
        /// </summary>
        public double RuntimeDuration
        {
            get
            {
                double runtime = 0;
                if (mediaItem.Freq != 0)
                    runtime = Math.Round((double)(mediaItem.Samples - mediaItem.RollIn - mediaItem.RollOut - mediaItem.StartThis - mediaItem.StartNext) / mediaItem.Freq, 2, MidpointRounding.AwayFromZero);
                return runtime == 0 ? mediaItem.Size / 1000.0 : runtime;
            }
        }

        /// <summary>
        /// The spot's attributes that a separation rule checks: the title by spot name, others by
        /// name and value.
        /// </summary>
        public List<UserAttribute> GetCheckUserAttribute(List<UserAttribute> checkedAttribs)
        {
            var res = new List<UserAttribute>();
            foreach (UserAttribute attr in checkedAttribs)
            {
                if (attr.GetSeparationType() == CustomSeparation.Title)
                {
                    if (attr.Value == SpotName)
                        res.Add(attr);
                    continue;
                }
                res.AddRange(userAttributes.Where(x => x.Name == attr.Name && x.Value == attr.Value));
            }
            return res;
        }

        public void UpdatePlayedCount(MeltevanDbAccessor dbAccessor)
        {
            dbAccessor.UpdatePlayedCount(this);
        }

        /// <summary>
        /// Reads an ELEM node of a schedule block, as ToXmlStr writes it.
        /// </summary>
        public void Load(System.Xml.XmlNode elemNode)
        {
            var elem = XElement.Parse(elemNode.OuterXml);
            var fono = elem.Element("FONO_INFO") ?? new XElement("FONO_INFO");
            mediaItem = new MediaItem
            {
                Id = ReadInt(elem, "DbId"),
                Name = (string)fono.Element("FONO_STRING_INFO")?.Element("Name") ?? "",
                FileName = (string)elem.Element("FileName") ?? "",
                Type = ReadInt(fono, "Type"),
                Freq = ReadInt(elem, "Freq"),
                Samples = ReadInt(elem, "SmplRealSize"),
                Size = ReadInt(elem, "Size"),
                RollIn = ReadInt(fono, "RollIn"),
                RollOut = ReadInt(fono, "RollOut"),
                StartThis = ReadInt(fono, "StartThis"),
                StartNext = ReadInt(fono, "StartNext"),
                MeltevanId = (string)elem.Element("MeltevanId"),
            };
            userAttributes = (elem.Element("UserAttribs")?.Elements("ELEM") ?? Enumerable.Empty<XElement>())
                .Select(x => new UserAttribute(ReadInt(x, "Id"), (string)x.Element("Name"), (string)x.Element("Value"), ReadInt(x, "AttrValId"), ReadInt(x, "SchOrder")))
                .ToList();
        }

        /// <summary>
        /// The spot as a MediaElem node, whose children go into a block's ELEM node.
        /// </summary>
        public string ToXmlStr()
        {
            return new XElement("MediaElem",
                new XElement("ID", 0),
                new XElement("DbId", SpotId),
                new XElement("FileName", FileName),
                new XElement("Freq", Freq),
                new XElement("SmplRealSize", mediaItem.Samples),
                new XElement("Size", mediaItem.Size),
                new XElement("MeltevanId", MeltevanIdRefrence),
                new XElement("FONO_INFO",
                    new XElement("Type", mediaItem.Type),
                    new XElement("RollIn", mediaItem.RollIn),
                    new XElement("RollOut", mediaItem.RollOut),
                    new XElement("StartThis", StartThis),
                    new XElement("StartNext", StartNext),
                    new XElement("FONO_STRING_INFO", new XElement("Name", SpotName))),
                new XElement("UserAttribs", userAttributes.Select(x => new XElement("ELEM",
                    new XElement("Id", x.Id), new XElement("Name", x.Name), new XElement("Value", x.Value),
                    new XElement("AttrValId", x.AttrValId), new XElement("SchOrder", x.SchOrder))))).ToString();
        }

        private static int ReadInt(XElement parent, string name)
        {
            var node = parent.Element(name);
            return node == null || node.Value == "" ? 0 : Convert.ToInt32(node.Value, CultureInfo.InvariantCulture);
        }

        public int CompareTo(object obj)
        {
            return RuntimeDuration.CompareTo(((SpotElem)obj).RuntimeDuration);
        }

        /// <summary>
        /// The clone has its own attribute list; the media item is shared.
        /// </summary>
        public object Clone()
        {
            SpotElem clone = (SpotElem)MemberwiseClone();
            clone.userAttributes = userAttributes.Select(x => (UserAttribute)x.Clone()).ToList();
            return clone;
        }
    }
}
