using NationalInstruments.InstrumentFramework.RFSigGen.Internal;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using UpdateBehavior = NationalInstruments.InstrumentFramework.UpdateBehavior;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// A class for attribute factory.
    /// </summary>
#pragma warning disable NIRULE0711 // Public static class FooBar's presence in the triple slash documented API must be necessary. Tag as [Obsolete] if the type should later be removed.
	[SuppressMessage("NIRule", "NIRULE0002:FileLevelDocumentation", Justification = "Existing code should be documented when it's modified.")]
	public static class AttributeFactory
#pragma warning restore NIRULE0711 // Public static class FooBar's presence in the triple slash documented API must be necessary. Tag as [Obsolete] if the type should later be removed.
    {
        /// <summary>
        /// Step size used by every double overload that takes no interval, including the waveform
        /// double attribute.
        /// </summary>
        private const double DefaultDoubleAttributeInterval = 1.0;

        /// <summary>
        /// Step size used by both CreateIntegerAttribute and CreateLongAttribute; neither lets the
        /// caller pick another.
        /// </summary>
        private const int DefaultIntegerAttributeInterval = 1;

        /// <summary>
        /// Creates the boolean attribute.
        /// </summary>
        /// <param name="accessBehavior">The access behavior.</param>
        /// <param name="updateBehavior">The update behavior.</param>
        /// <param name="helpSource">The help source.</param>
        /// <param name="value">The value.</param>
        /// <param name="attributeId">The attribute id.</param>
        /// <param name="label">The label.</param>
        /// <param name="trueValueAsString">The true value as string.</param>
        /// <param name="falseValueAsString">The false value as string.</param>
        public static IBooleanAttribute CreateBooleanAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior,
                                                        IHelpSource helpSource, bool value, int attributeId,
                                                        string label, string trueValueAsString, string falseValueAsString)
        {
            // Each attribute gets its own driver-operations object keyed by the id, and copies
            // made with Duplicate share that object.
            var attributeDriverOperations = new BooleanAttributeDriverOperations(attributeId);
            // The value passed here is the initial current value and is also the default that
            // ResetValueToDefault restores.
            return new BooleanAttribute(accessBehavior, updateBehavior, helpSource, value, attributeDriverOperations, label,
                                        trueValueAsString, falseValueAsString);
        }

        /// <summary>
        /// Creates the boolean attribute.
        /// </summary>
        /// <param name="accessBehavior">The access behavior.</param>
        /// <param name="updateBehavior">The update behavior.</param>
        /// <param name="helpSource">The help source.</param>
        /// <param name="value">The value.</param>
        /// <param name="attributeId">The attribute id.</param>
        /// <param name="label">The label.</param>
        public static IBooleanAttribute CreateBooleanAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior,
                                                        IHelpSource helpSource, bool value, int attributeId, string label)
        {
            // With this overload the displayed true/false text always comes from the shared
            // framework strings, not from the caller.
            return CreateBooleanAttribute(accessBehavior, updateBehavior, helpSource, value, attributeId, label,
                                          InstrumentFramework.Resources.Strings.True, InstrumentFramework.Resources.Strings.False);
        }

        /// <summary>
        /// Creates a boolean attribute that only the panel keeps: no driver attribute is behind it,
        /// so it is never configured, and querying it leaves its value as it is.
        /// </summary>
        /// <param name="accessBehavior">The access behavior.</param>
        /// <param name="updateBehavior">The update behavior.</param>
        /// <param name="helpSource">The help source.</param>
        /// <param name="value">The value.</param>
        public static IBooleanAttribute CreateBooleanAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior,
                                                        IHelpSource helpSource, bool value)
        {
            return new BooleanAttribute(accessBehavior, updateBehavior, helpSource, value, null, string.Empty,
                                        InstrumentFramework.Resources.Strings.True, InstrumentFramework.Resources.Strings.False);
        }

        /// <summary>
        /// Creates the double attribute.
        /// </summary>
        /// <param name="accessBehavior">The access behavior.</param>
        /// <param name="updateBehavior">The update behavior.</param>
        /// <param name="helpSource">The help source.</param>
        /// <param name="minimum">The minimum.</param>
        /// <param name="maximum">The maximum.</param>
        /// <param name="value">The value.</param>
        /// <param name="attributeId">The attribute id.</param>
        /// <param name="label">The label.</param>
        /// <param name="interval">The interval.</param>
        /// <param name="valueFormatter">The value formatter.</param>
        public static IDoubleAttribute CreateDoubleAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior,
                                                             IHelpSource helpSource, double minimum, double maximum, double value, int attributeId,
                                                             string label, double interval, DoubleValueFormatter valueFormatter)
        {
            // The attribute id selects which driver attribute Configure writes and Query reads.
            var attributeDriverOperations = new DoubleAttributeDriverOperations(attributeId);
            // The value must lie in the minimum to maximum range; it also becomes the reset
            // default.
            return new DoubleAttribute(accessBehavior, updateBehavior, helpSource, minimum, maximum, value, attributeDriverOperations,
                                        label, interval, valueFormatter);
        }

		/// <summary>
		/// Creates the double attribute.
		/// </summary>
		/// <param name="accessBehavior">The access behavior.</param>
		/// <param name="updateBehavior">The update behavior.</param>
		/// <param name="helpSource">The help source.</param>
		/// <param name="units">The units.</param>
		/// <param name="minimum">The minimum.</param>
		/// <param name="maximum">The maximum.</param>
		/// <param name="value">The value.</param>
		/// <param name="attributeId">The attribute id.</param>
		/// <param name="label">The label.</param>
		public static IDoubleAttribute CreateDoubleAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior,
														     IHelpSource helpSource, IUnits units, double minimum, double maximum, double value,
														     int attributeId, string label)
		{
			// The formatter comes from the units, so display formatting follows the units while
			// the step stays at the default interval.
			var valueFormatter = NumericValueFormatterFactory.CreateDoubleValueFormatter(units);
			return CreateDoubleAttribute(accessBehavior, updateBehavior, helpSource, minimum, maximum, value, attributeId, label,
										 DefaultDoubleAttributeInterval, valueFormatter);
		}

		/// <summary>
		/// Creates the double attribute.
		/// </summary>
		/// <param name="accessBehavior">The access behavior.</param>
		/// <param name="updateBehavior">The update behavior.</param>
		/// <param name="helpSource">The help source.</param>
		/// <param name="minimum">The minimum.</param>
		/// <param name="maximum">The maximum.</param>
		/// <param name="value">The value.</param>
		/// <param name="attributeId">The attribute id.</param>
		/// <param name="label">The label.</param>
		/// <param name="valueFormatter">The value formatter.</param>
		public static IDoubleAttribute CreateDoubleAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior,
                                                             IHelpSource helpSource, double minimum, double maximum, double value,
                                                             int attributeId, string label, DoubleValueFormatter valueFormatter)
        {
            // This overload keeps the caller's formatter but always uses the default interval of
            // 1.0.
            return CreateDoubleAttribute(accessBehavior, updateBehavior, helpSource, minimum, maximum, value, attributeId, label,
										 DefaultDoubleAttributeInterval, valueFormatter);
        }

        /// <summary>
        /// Creates the integer enum attribute.
        /// </summary>
        /// <typeparam name="TEnumType">The type of the enum type.</typeparam>
        /// <param name="accessBehavior">The access behavior.</param>
        /// <param name="updateBehavior">The update behavior.</param>
        /// <param name="helpSource">The help source.</param>
        /// <param name="supportedEnumValuePairs">The supported enum value pairs.</param>
        /// <param name="driverAttributeInfo">The driver attribute info.</param>
        /// <param name="value">The value.</param>
        /// <param name="label">The label.</param>
        /// <param name="alwaysQueriesDesired">if set to <c>true</c> [always queries desired].</param>
        /// <param name="acceptsUserInput">The accepts user input.</param>
        public static IEnumAttribute<TEnumType> CreateIntegerEnumAttribute<TEnumType>(AttributeAccessBehavior accessBehavior,
            UpdateBehavior updateBehavior, IHelpSource helpSource, IDictionary<TEnumType, string> supportedEnumValuePairs,
            IEnumAttributeInfo<TEnumType, int> driverAttributeInfo, TEnumType value, string label, bool alwaysQueriesDesired,
            bool acceptsUserInput = false)
        {
            // Only the id is taken from the driver info here; the value converter is passed
            // separately to the attribute.
            var attributeDriverOperations = new IntegerEnumAttributeDriverOperations(driverAttributeInfo.AttributeId);

            // The converter maps each enum value to the driver's integer on Configure and maps the
            // integer back on Query.
            return new IntegerEnumAttribute<TEnumType>(accessBehavior, updateBehavior, helpSource, supportedEnumValuePairs,
                driverAttributeInfo.ModelToDriverValueConverter, value, label,
                attributeDriverOperations, alwaysQueriesDesired, acceptsUserInput);
        }

        /// <summary>
        /// Creates the integer enum attribute.
        /// </summary>
        /// <typeparam name="TEnumType">The type of the enum type.</typeparam>
        /// <param name="accessBehavior">The access behavior.</param>
        /// <param name="updateBehavior">The update behavior.</param>
        /// <param name="helpSource">The help source.</param>
        /// <param name="supportedEnumValuePairs">The supported enum value pairs.</param>
        /// <param name="driverAttributeInfo">The driver attribute info.</param>
        /// <param name="value">The value.</param>
        /// <param name="label">The label.</param>
        /// <param name="acceptsUserInput">The accepts user input.</param>
        public static IEnumAttribute<TEnumType> CreateIntegerEnumAttribute<TEnumType>(AttributeAccessBehavior accessBehavior,
            UpdateBehavior updateBehavior, IHelpSource helpSource, IDictionary<TEnumType, string> supportedEnumValuePairs,
            IEnumAttributeInfo<TEnumType, int> driverAttributeInfo, TEnumType value, string label,
            bool acceptsUserInput = false)
        {
            // Calls the full overload with alwaysQueriesDesired set to false, so a desired-value
            // query happens only when the caller asks for one.
            return CreateIntegerEnumAttribute<TEnumType>(accessBehavior, updateBehavior, helpSource, supportedEnumValuePairs,
                driverAttributeInfo, value, label, false, acceptsUserInput);
        }

        /// <summary>
        /// Creates the string enum attribute.
        /// </summary>
        /// <param name="accessBehavior">The access behavior.</param>
        /// <param name="updateBehavior">The update behavior.</param>
        /// <param name="helpSource">The help source.</param>
        /// <param name="supportedEnumValuePairs">The supported enum value pairs.</param>
        /// <param name="driverAttributeInfo">The driver attribute info.</param>
        /// <param name="value">The value.</param>
        /// <param name="label">The label.</param>
        /// <param name="alwaysQueriesDesired">if set to <c>true</c> [always queries desired].</param>
        /// <param name="acceptsUserInput">if set to <c>true</c> [accepts user input].</param>
        public static IEnumAttribute<string> CreateStringEnumAttribute(AttributeAccessBehavior accessBehavior,
            UpdateBehavior updateBehavior, IHelpSource helpSource, IDictionary<string, string> supportedEnumValuePairs,
            IEnumAttributeInfo<string, string> driverAttributeInfo, string value, string label,
            bool alwaysQueriesDesired, bool acceptsUserInput = false)
        {
            // String enums send the driver's string form of the value, taken from the info's
            // converter, not an integer.
            var attributeDriverOperations = new StringEnumAttributeDriverOperations(driverAttributeInfo.AttributeId);

            // The converter comes from the driver info, so enum values missing from it cannot be
            // written or read back.
            return new StringEnumAttribute(accessBehavior, updateBehavior, helpSource, supportedEnumValuePairs,
                driverAttributeInfo.ModelToDriverValueConverter, value, label,
                attributeDriverOperations, alwaysQueriesDesired, acceptsUserInput);
        }

        /// <summary>
        /// Creates the string enum attribute.
        /// </summary>
        /// <param name="accessBehavior">The access behavior.</param>
        /// <param name="updateBehavior">The update behavior.</param>
        /// <param name="helpSource">The help source.</param>
        /// <param name="supportedEnumValuePairs">The supported enum value pairs.</param>
        /// <param name="driverAttributeInfo">The driver attribute info.</param>
        /// <param name="value">The value.</param>
        /// <param name="label">The label.</param>
        /// <param name="acceptsUserInput">if set to <c>true</c> [accepts user input].</param>
        public static IEnumAttribute<string> CreateStringEnumAttribute(AttributeAccessBehavior accessBehavior,
            UpdateBehavior updateBehavior, IHelpSource helpSource, IDictionary<string, string> supportedEnumValuePairs,
            IEnumAttributeInfo<string, string> driverAttributeInfo, string value, string label,
            bool acceptsUserInput = false)
        {
            // Calls the full overload with alwaysQueriesDesired set to false.
            return CreateStringEnumAttribute(accessBehavior, updateBehavior, helpSource, supportedEnumValuePairs, driverAttributeInfo,
                value, label, false, acceptsUserInput);
        }

        /// <summary>
        /// Creates an enum attribute that only the panel keeps: no driver attribute is behind it.
        /// </summary>
        /// <typeparam name="TEnumType">The type of the enum values.</typeparam>
        /// <param name="accessBehavior">The access behavior.</param>
        /// <param name="updateBehavior">The update behavior.</param>
        /// <param name="helpSource">The help source.</param>
        /// <param name="supportedEnumValuePairs">The supported values with their display strings.</param>
        /// <param name="value">The value.</param>
        public static IEnumAttribute<TEnumType> CreateEnumAttribute<TEnumType>(AttributeAccessBehavior accessBehavior,
            UpdateBehavior updateBehavior, IHelpSource helpSource, IDictionary<TEnumType, string> supportedEnumValuePairs, TEnumType value)
        {
            return new PlainEnumAttribute<TEnumType>(accessBehavior, updateBehavior, helpSource, supportedEnumValuePairs, value);
        }

        /// <summary>
        /// Creates the integer attribute.
        /// </summary>
        /// <param name="accessBehavior">The access behavior.</param>
        /// <param name="updateBehavior">The update behavior.</param>
        /// <param name="helpSource">The help source.</param>
        /// <param name="units">The units.</param>
        /// <param name="minimum">The minimum.</param>
        /// <param name="maximum">The maximum.</param>
        /// <param name="value">The value.</param>
        /// <param name="attributeId">The attribute id.</param>
        /// <param name="label">The label.</param>
		public static IIntegerAttribute CreateIntegerAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior,
															   IHelpSource helpSource, IUnits units, long minimum, long maximum, long value,
															   int attributeId, string label)
		{
			// The integer formatter is built from the units alone; no custom formatter can be
			// passed in.
			var valueFormatter = new IntegerValueFormatter(units);
			// This and CreateLongAttribute differ only in the driver-operations type, which sets
			// how the driver stores the value; both give an IntegerAttribute backed by long.
			var attributeDriverOperations = new IntegerAttributeDriverOperations(attributeId);
			return new IntegerAttribute(accessBehavior, updateBehavior, helpSource, minimum, maximum, value, attributeDriverOperations,
										label, DefaultIntegerAttributeInterval, valueFormatter);
		}

		/// <summary>
		/// Creates the long attribute.
		/// </summary>
		/// <param name="accessBehavior">The access behavior.</param>
		/// <param name="updateBehavior">The update behavior.</param>
		/// <param name="helpSource">The help source.</param>
		/// <param name="units">The units.</param>
		/// <param name="minimum">The minimum.</param>
		/// <param name="maximum">The maximum.</param>
		/// <param name="value">The value.</param>
		/// <param name="attributeId">The attribute id.</param>
		/// <param name="label">The label.</param>
		public static IIntegerAttribute CreateLongAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior,
														    IHelpSource helpSource, IUnits units, long minimum, long maximum,
														    long value, int attributeId, string label)
		{
			// Same formatter as CreateIntegerAttribute.
			var valueFormatter = new IntegerValueFormatter(units);
			// Long driver operations read and write the driver attribute as a 64-bit value.
			var attributeDriverOperations = new LongAttributeDriverOperations(attributeId);
			// The range and value are longs on both paths, so only the driver-operations object
			// differs.
			return new IntegerAttribute(accessBehavior, updateBehavior, helpSource, minimum, maximum, value, attributeDriverOperations,
										label, DefaultIntegerAttributeInterval, valueFormatter);
		}

		/// <summary>
		/// Creates the string attribute.
		/// </summary>
		/// <param name="accessBehavior">The access behavior.</param>
		/// <param name="updateBehavior">The update behavior.</param>
		/// <param name="helpSource">The help source.</param>
		/// <param name="value">The value.</param>
		/// <param name="attributeId">The attribute id.</param>
		/// <param name="label">The label.</param>
		public static IStringAttribute CreateStringAttribute(AttributeAccessBehavior accessBehavior,
															 UpdateBehavior updateBehavior,
															 IHelpSource helpSource,
															 string value,
															 int attributeId,
															 string label)
		{
			// The string attribute keeps the id itself and calls the string get and set methods
			// directly, with no separate driver-operations object.
			return new StringAttribute(accessBehavior, updateBehavior, helpSource, value, attributeId, label);
		}

		/// <summary>
		/// Creates a string attribute that only the panel keeps: no driver attribute is behind it,
		/// so it is never configured or queried.
		/// </summary>
		/// <param name="accessBehavior">The access behavior.</param>
		/// <param name="updateBehavior">The update behavior.</param>
		/// <param name="helpSource">The help source.</param>
		/// <param name="value">The value.</param>
		public static IStringAttribute CreateStringAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior,
															 IHelpSource helpSource, string value)
		{
			return new StringAttribute(accessBehavior, updateBehavior, helpSource, value, default, string.Empty);
		}

		/// <summary>
		/// Creates the file path attribute.
		/// </summary>
		/// <param name="accessBehavior">The access behavior.</param>
		/// <param name="updateBehavior">The update behavior.</param>
		/// <param name="helpSource">The help source.</param>
		/// <param name="value">The value.</param>
		public static IFilePathAttribute CreateFilePathAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior,
															     IHelpSource helpSource, string value)
		{
			// No attribute id or label is passed, so this factory sets no driver binding here.
			return new FilePathAttribute(accessBehavior, updateBehavior, helpSource, value);
		}

		/// <summary>
		/// Creates the waveform double attribute.
		/// </summary>
		/// <param name="accessBehavior">The access behavior.</param>
		/// <param name="updateBehavior">The update behavior.</param>
		/// <param name="helpSource">The help source.</param>
		/// <param name="minimum">The minimum.</param>
		/// <param name="maximum">The maximum.</param>
		/// <param name="value">The value.</param>
		/// <param name="globalContextAttributeId">The global context attribute id.</param>
		/// <param name="waveformContextAttributeId">The waveform context attribute id.</param>
		/// <param name="label">The label.</param>
		/// <param name="valueFormatter">The value formatter.</param>
		public static IDoubleAttribute CreateWaveformDoubleAttribute(AttributeAccessBehavior accessBehavior,
			UpdateBehavior updateBehavior, IHelpSource helpSource, double minimum, double maximum, double value,
			int globalContextAttributeId, int waveformContextAttributeId, string label, DoubleValueFormatter valueFormatter)
		{
            // The two ids are held together; the driver-operations object picks one based on the
            // context it is used in.
            var attributeDriverOperations = new WaveformDoubleAttributeDriverOperations(
                globalContextAttributeId, waveformContextAttributeId);

			// Waveform doubles always use the default interval of 1.0.
			return new DoubleAttribute(accessBehavior, updateBehavior, helpSource, minimum, maximum,
										value, attributeDriverOperations, label, DefaultDoubleAttributeInterval, valueFormatter);
		}
    }
}
