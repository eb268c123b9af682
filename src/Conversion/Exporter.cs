/*
 * Base for data exporters: it stores a filter string that callers read through FileFilter and a
 * DataConversion that subclasses reach through Converter, and each subclass implements ExportData
 * to export to a path.
 */
using System;
using galmeRo.mSecure.Utilities;

namespace galmeRo.mSecure.Conversion
{
    public abstract class Exporter
    {
        private string _FileFilter;
        private DataConversion _Converter;

        public Exporter(string filefilter, DataConversion converter)
        {
            _FileFilter = filefilter;
            _Converter = converter;
        }

        public abstract ExportResult ExportData(string filePath);
        
        public string FileFilter
        {
            get
            {
                return _FileFilter;
            }
        }

        /// <summary>
        /// Protected, so only subclasses can use the converter passed to the constructor.
        /// </summary>
        protected DataConversion Converter
        {
            get
            {
                return _Converter;
            }
        }
    }
}
