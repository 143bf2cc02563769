/*
 * Translates numeric codes between two id spaces, AMS and ConST, for units, transfer functions,
 * pressure types, switch action types, switch categories and sensor types. One shared instance,
 * created lazily, loads every table from DataMap.xml in the application base directory when it is
 * constructed. Each table is a BiDictionary, so the same pairs serve both directions: a DataSource
 * argument names the side the input code belongs to and picks GetByFirst or GetBySecond. Loading
 * walks the section elements under the XML root, parses each entry's AMS and ConST children and
 * adds the pair; a bad entry is logged and skipped while the rest still load.
 */
using System;
using System.IO;

namespace DataConversionBridge
{
    /// <summary>
    /// The constructor loads the mapping file, so the first access to Entity does file I/O. A
    /// missing or unreadable file leaves the tables empty or partly filled, and no exception
    /// escapes.
    /// </summary>
    public class DataTypeMap
    {
        private static object syncObject = new object();
        private static volatile DataTypeMap entity = null;
        /// <summary>
        /// Name of the XML root element that GetMappingFormXml selects.
        /// </summary>
        private string ROOT = "DataMap";

        /// <summary>
        ///  AMS<==>ConST ==>  Units
        /// </summary>
        private BiDictionary<UInt16, UInt16> AMS2ConSTUnitsMap = new BiDictionary<UInt16, UInt16>();
        /// <summary>
        ///  AMS<==>ConST ==>  Xferfunction
        /// </summary>
        private BiDictionary<UInt16, UInt16> AMS2ConSTxferFunctionMap = new BiDictionary<UInt16, UInt16>(); 
        /// <summary>
        /// AMS<==>ConST ==> Pressure Type
        /// </summary>
        private BiDictionary<UInt16, UInt16> AMS2ConSTPTypeMap = new BiDictionary<UInt16, UInt16>();
        /// <summary>
        /// AMS<==>ConST ==> Switch Set Action Type
        /// </summary>
        private BiDictionary<UInt16, UInt16> AMS2ConSTSwitchSetActionTypeMap = new BiDictionary<UInt16, UInt16>();
        /// <summary>
        /// AMS<==>ConST ==> Switch Category
        /// </summary>
        private BiDictionary<UInt16, UInt16> AMS2ConSTSwitchCategoryMap = new BiDictionary<UInt16, UInt16>();
        /// <summary>
        /// AMS<==>ConST ==> Sensor Type
        /// </summary>
        private BiDictionary<UInt16, String> AMS2ConSTSensorMap = new BiDictionary<UInt16, String>();

        private Logger log = Logger.GetLogger("DataTypeMap");

        public DataTypeMap()
        {
            InitMap("DataMap.xml");
        }

        public static DataTypeMap Entity
        {
            get
            {
                // Double-checked locking over a volatile field, so concurrent first accesses
                // create one instance and load DataMap.xml once.
                if (entity == null)
                {
                    lock (syncObject)
                    {
                        if (entity == null)
                        {
                            entity = new DataTypeMap();
                        }
                    }
                }
                return entity;
            }
        }

        /// <summary>
        /// Unit mapping
        /// </summary>
        /// <param name="unit"></param>
        /// <param name="source"></param>
        /// <returns></returns>
        public UInt16 UnitsMapping(UInt16 unit, DataSource source)
        {
            // source names the id space of the incoming code. An AMS code is looked up by the
            // first key and gives the ConST code; a ConST code is looked up by the second key and
            // gives the AMS code. Example: with AMS 12 paired to ConST 7, UnitsMapping(12, AMS)
            // returns 7 and UnitsMapping(7, ConST) returns 12. Any other DataSource value returns
            // 0 with no lookup and no log line.
            switch (source)
            {
                case DataSource.AMS:                    
                    var newValue = AMS2ConSTUnitsMap.GetByFirst(unit);
                    log.Info($"{unit}, {DataSource.AMS}:convert units id: {newValue}, source: {DataSource.ConST}");
                    return newValue;

                case DataSource.ConST:
                    var newValue2 = AMS2ConSTUnitsMap.GetBySecond(unit);
                    log.Info($"{unit}, {DataSource.ConST}:convert units id: {newValue2}, source: {DataSource.AMS}");
                    return newValue2;

                default:
                    return 0;
            }
        }
        /// <summary>
        /// 传输函数Mapping
        /// </summary>
        /// <param name="xferFunction"></param>
        /// <param name="source"></param>
        /// <returns></returns>
        public UInt16 XferFunctionMapping(UInt16 xferFunction, DataSource source)
        {
            // Same direction rule as UnitsMapping, over the table filled from the XferFunction
            // section.
            switch (source)
            {
                case DataSource.AMS:
                    var newValue = AMS2ConSTxferFunctionMap.GetByFirst(xferFunction);
                    log.Info($"{xferFunction}, {DataSource.AMS}:convert Xferfunction id: {newValue}, source: {DataSource.ConST}");
                    return newValue;
                case DataSource.ConST:
                    var newValue2 = AMS2ConSTxferFunctionMap.GetBySecond(xferFunction);
                    log.Info($"{xferFunction}, {DataSource.ConST}:convert Xferfunction id: {newValue2}, source: {DataSource.AMS}");
                    return newValue2;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// PType Mapping
        /// </summary>
        /// <param name="PType"></param>
        /// <param name="source"></param>
        /// <returns></returns>
        public UInt16 PTypeMapping(UInt16 PType, DataSource source)
        {
            // Same direction rule, over the table filled from the PressureType section.
            switch (source)
            {
                case DataSource.AMS:
                    var newValue = AMS2ConSTPTypeMap.GetByFirst(PType);
                    log.Info($"{PType}, {DataSource.AMS}:convert pressure type id: {newValue}, source: {DataSource.ConST}");
                    return newValue;
                case DataSource.ConST:
                    var newValue2 = AMS2ConSTPTypeMap.GetBySecond(PType);
                    log.Info($"{PType}, {DataSource.ConST}:convert pressure type id: {newValue2}, source: {DataSource.AMS}");
                    return newValue2;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// SwitchSetActionType Mapping
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="source"></param>
        /// <returns></returns>
        public UInt16 SwitchSetActionTypeMapping(UInt16 Type, DataSource source)
        {
            // Same direction rule, over the table filled from the SwitchSetActionType section.
            switch (source)
            {
                case DataSource.AMS:
                    var newValue = AMS2ConSTSwitchSetActionTypeMap.GetByFirst(Type);
                    log.Info($"{Type}, {DataSource.AMS}:convert SwitchSetActionType id: {newValue}, source: {DataSource.ConST}");
                    return newValue;
                case DataSource.ConST:
                    var newValue2 = AMS2ConSTSwitchSetActionTypeMap.GetBySecond(Type);
                    log.Info($"{Type}, {DataSource.ConST}:convert SwitchSetActionType id: {newValue2}, source: {DataSource.AMS}");
                    return newValue2;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// SwitchCategory Mapping
        /// </summary>
        /// <param name="Category"></param>
        /// <param name="source"></param>
        /// <returns></returns>
        public UInt16 SwitchCategoryMapping(UInt16 Category, DataSource source)
        {
            // Unlike the other mapping methods, this one writes no log line.
            switch (source)
            {
                case DataSource.AMS:
                    return AMS2ConSTSwitchCategoryMap.GetByFirst(Category);
                case DataSource.ConST:
                    return AMS2ConSTSwitchCategoryMap.GetBySecond(Category);
                default:
                    return 0;
            }
        }
        /// <summary>
        /// SensorType Mapping
        /// </summary>
        /// <param name="snsr"></param>
        /// <returns></returns>
        public String AMS2ConSTSensorTypeMapping(UInt16 snsr)
        {
            // One-way lookup from a numeric AMS sensor code to its ConST string, using the table
            // filled from the ProbeType section.
            var newValue = AMS2ConSTSensorMap.GetByFirst(snsr);
            log.Info($"{snsr}, {DataSource.AMS}:convert Sensor id: {newValue}, source: {DataSource.ConST}");
            return newValue;
        }
        /// <summary>
        /// SensorType Mapping
        /// </summary>
        /// <param name="snsr"></param>
        /// <returns></returns>
        public UInt16 ConST2AMSSendorTypeMapping(String snsr)
        {
            // Reverse of AMS2ConSTSensorTypeMapping: looks the string up by the second key and
            // returns the numeric AMS code.
            var newValue = AMS2ConSTSensorMap.GetBySecond(snsr);
            log.Info($"{snsr}, {DataSource.ConST}:convert units id: {newValue}, source: {DataSource.AMS}");
            return newValue;
        }

        /// <summary>
        /// Routes a parsed pair to the table for mappingType. The sensor table is not reachable
        /// from here, because its ConST side is a string. Any exception from Add becomes a false
        /// return instead of propagating.
        /// </summary>
        private Boolean AddValueToBiDic(UInt16 amsValue, UInt16 constValue, MappingType mappingType)
        {
            var result = true;
            try
            {
                switch (mappingType)
                {
                    case MappingType.Units:
                        AMS2ConSTUnitsMap.Add(amsValue, constValue);
                        break;
                    case MappingType.XferFunction:
                        AMS2ConSTxferFunctionMap.Add(amsValue, constValue);
                        break;
                    case MappingType.PressureType:
                        AMS2ConSTPTypeMap.Add(amsValue, constValue);
                        break;
                    case MappingType.SwitchCategory:
                        AMS2ConSTSwitchCategoryMap.Add(amsValue, constValue);
                        break;
                    case MappingType.SwitchSetActionType:
                        AMS2ConSTSwitchSetActionTypeMap.Add(amsValue, constValue);
                        break;
                    default:
                        break;
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        public Boolean InitMap(String xmlName)
        {
            bool result = false;
            try
            {
                // The path is resolved against the application base directory, not the working
                // directory. A missing file returns false with no log line and leaves every table
                // empty.
                var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, xmlName);
                if (File.Exists(path))
                {
                    GetMappingFormXml(path);
                    result = true;
                    log.Info("init map succeed");
                }
            }
            catch (Exception e)
            {
                // Load failures, including a root element not named DataMap, are logged and turned
                // into false; sections loaded before the failure stay in their tables.
                log.Error($"init map failed, message: {e.Message}");
                result = false;
            }
            return result;
        }

        private Boolean GetMappingFormXml(String xmlPath)
        {
            var xmlDoc = new System.Xml.XmlDocument();
            // A null resolver stops loading from fetching external DTDs or entities.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(xmlPath);
            // SelectSingleNode returns null when the root is not named DataMap, and the ChildNodes
            // access then throws into the catch in InitMap.
            var Nodes = xmlDoc.SelectSingleNode(ROOT).ChildNodes;
            foreach (System.Xml.XmlNode nd in Nodes)
            {
                // Sections are matched by element name and unknown names are ignored. A repeated
                // section adds its entries to the same table, and ProbeType feeds the
                // string-valued sensor table.
                switch (nd.Name)
                {
                    case "Units":
                        GetMappingValue(nd.ChildNodes, MappingType.Units);
                        break;
                    case "XferFunction":
                        GetMappingValue(nd.ChildNodes, MappingType.XferFunction);
                        break;
                    case "PressureType":
                        GetMappingValue(nd.ChildNodes, MappingType.PressureType);
                        break;
                    case "SwitchCategory":
                        GetMappingValue(nd.ChildNodes, MappingType.SwitchCategory);
                        break;
                    case "SwitchSetActionType":
                        GetMappingValue(nd.ChildNodes, MappingType.SwitchSetActionType);
                        break;
                    case "ProbeType":
                        GetSensorTypeMappingValue(nd.ChildNodes);
                        break;
                    default:
                        break;
                }
            }
             
            return true;
        }

        /// <summary>
        /// Each child of a section is one entry whose AMS and ConST children hold decimal UInt16
        /// codes. A missing child leaves that side at 0, and other child names are ignored.
        /// Example: an entry with AMS 12 and ConST 7 adds the pair (12, 7).
        /// </summary>
        private Boolean GetMappingValue(System.Xml.XmlNodeList nodes, MappingType mappingType)
        {
            foreach (System.Xml.XmlNode nd in nodes)
            {
                if (nd.Name != null)
                {
                    var ndList = nd.ChildNodes;
                    UInt16 amsValue = 0;
                    UInt16 constValue = 0;
                    // The try covers a single entry. A value that is not a number, or that exceeds
                    // 65535 such as 70000, throws; that entry's XML is logged and the loop moves
                    // on to the next entry.
                    try
                    {
                        foreach (System.Xml.XmlNode ndChild in ndList)
                        {
                            if (nd.Name != null)
                            {
                                switch (ndChild.Name)
                                {
                                    case "AMS":
                                        amsValue = UInt16.Parse(ndChild.InnerText);
                                        break;
                                    case "ConST":
                                        constValue = UInt16.Parse(ndChild.InnerText);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        AddValueToBiDic(amsValue, constValue, mappingType);
                    }
                    catch (Exception e)
                    {
                        log.Error($"{mappingType} mapping {nd.OuterXml} skipped: {e.Message}");
                    }
                }
            }
            return true;
        }

        private Boolean GetSensorTypeMappingValue(System.Xml.XmlNodeList nodes)
        {
            foreach (System.Xml.XmlNode nd in nodes)
            {
                if (nd.Name != null)
                {
                    var ndList = nd.ChildNodes;
                    UInt16 amsValue = 0;
                    // ConST sensor codes are kept as the raw inner text and only the AMS side is
                    // parsed; a missing ConST child leaves the empty string.
                    String constValue = "";
                    try
                    {
                        foreach (System.Xml.XmlNode ndChild in ndList)
                        {
                            if (nd.Name != null)
                            {
                                switch (ndChild.Name)
                                {
                                    case "AMS":
                                        amsValue = UInt16.Parse(ndChild.InnerText);
                                        break;
                                    case "ConST":
                                        constValue = ndChild.InnerText;
                                        break;
                                    default:
                                        break;
                                };
                            }
                        }
                        // Added directly rather than through AddValueToBiDic, so an exception from
                        // Add lands in this catch and is logged with the entry's XML.
                        AMS2ConSTSensorMap.Add(amsValue, constValue);
                    }
                    catch (Exception e)
                    {
                        log.Error($"ProbeType mapping {nd.OuterXml} skipped: {e.Message}");
                    }
                }
            }

            return true;
        }
    }
}
