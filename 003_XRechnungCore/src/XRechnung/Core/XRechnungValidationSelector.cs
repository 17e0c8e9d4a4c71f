namespace XRechnung.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Provides possible XRechnung validation versions and configurations
    /// </summary>
    public class XRechnungValidationSelector
    {
        /// <summary>
        /// Gets the selected validation version.
        /// </summary>
        /// <value>
        /// The selected validation version.
        /// </value>
        public Version SelectedValidationVersion { get; private set; }

        /// <summary>
        /// This enumeration provides a type-safe list of all XRechnung validation configuration versions
        /// </summary>
        public enum ValidationConfigVersion
        {
            /// <summary>
            /// No version chosen yet
            /// </summary>
            None = -1,
            /// <summary>
            /// Version 1.2.2
            /// </summary>
            V1_2_2 = 0,
            /// <summary>
            /// Version 2.0.0
            /// </summary>
            V2_0_0,
            /// <summary>
            /// Version 2.0.1
            /// </summary>
            V2_0_1,
            /// <summary>
            /// Version 2.1.1
            /// </summary>
            V2_1_1,
            /// <summary>
            /// Version 2.2.0
            /// </summary>
            V2_2_0,
        }

        /// <summary>
        /// Formats the enum configuration to a version.
        /// </summary>
        /// <param name="v">The validation configuration.</param>
        /// <returns>
        /// A string that contains a version based on an enum
        /// </returns>
        private string FormatEnumConfigToVersionString(ValidationConfigVersion v)
        {
            // RemoveFirstChar
            return v.ToString().Substring(1).Replace("_", ".");
        }

        /// <summary>
        /// Gets the available validation versions.
        /// </summary>
        /// <returns>A list of all validation configuration versions</returns>
        public List<ValidationConfigVersion> GetAvailableValidationVersions()
        {
            // The list follows declaration order, which is ascending by version. New members
            // should be added in order and named V major_minor_build, so that they parse as a
            // version.
            return Enum.GetValues(typeof(ValidationConfigVersion))
                        .Cast<ValidationConfigVersion>()
                        .Where(x => x != ValidationConfigVersion.None)
                        .ToList();
        }

        /// <summary>
        /// Gets the version of validation configuration enum.
        /// </summary>
        /// <param name="v">The validation configuration.</param>
        /// <returns>
        /// The parsed version string as a version
        /// </returns>
        public Version GetVersionOfValidationConfigEnum(ValidationConfigVersion v)
        {
            // For example, V2_1_1 becomes "2.1.1" and parses to Version 2.1.1. A member name that
            // does not fit the pattern makes Version.Parse throw.
            return Version.Parse(FormatEnumConfigToVersionString(v));
        }

        /// <summary>
        /// Gets the enum based on version.
        /// </summary>
        /// <param name="v">The version.</param>
        /// <returns>
        /// A <see cref="ValidationConfigVersion"/>
        /// </returns>
        public ValidationConfigVersion GetEnumBasedOnVersion(Version v)
        {
            // This compares against v.ToString(), so the number of components must match. Version
            // 2.1 does not match V2_1_1. With no match, SingleOrDefault returns
            // default(ValidationConfigVersion), which is V1_2_2 because that member is 0, so an
            // unknown version cannot be told apart from 1.2.2.
            return GetAvailableValidationVersions()
                   .SingleOrDefault(x => FormatEnumConfigToVersionString(x) == v.ToString());
        }
        
        /// <summary>
        /// Gets the path of the configuration of a validation enum
        /// </summary>
        /// <param name="validationConfigVersion">The validation configuration version.</param>
        /// <returns>
        /// The relative path of the scenarios file of the validation configuration
        /// </returns>
        /// <exception cref="Exception">if the config version could not be found</exception>
        public string GetValidationVersionPath(ValidationConfigVersion validationConfigVersion)
        {
            // The path is relative and uses a backslash separator, so it is resolved against the
            // caller's working directory.
            string relativePathTemplate = @"validateXRechnungScript\config_{Version}\scenarios.xml";

            // An undefined enum value makes the parse throw here, before the loop is reached.
            Version version = GetVersionOfValidationConfigEnum(validationConfigVersion);


            foreach (var v in Enum.GetValues(typeof(ValidationConfigVersion)))
            {

                if (validationConfigVersion == (ValidationConfigVersion)v)
                {
                    // SelectedValidationVersion is set only when a path is returned, so it keeps
                    // its previous value if the method throws.
                    SelectedValidationVersion = version;
                    // For example, V2_2_0 gives
                    // validateXRechnungScript\config_2.2.0\scenarios.xml.
                    var relativePath = relativePathTemplate.Replace("{Version}", version.ToString());
                    return relativePath;
                }
            }

            throw new Exception(String.Format("config Version: {0} could not be found", version));
        }       
    }
}
