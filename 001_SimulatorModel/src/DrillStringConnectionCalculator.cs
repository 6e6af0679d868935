/*
 * Counts pipe connections, meaning stands, both for one section and for a whole tripping length.
 * ResolveParameters picks a joint length and joints per stand, either from the section's own
 * values or derived from the rig stand length split into three joints.
 * CalculateComponentConnections turns a length into joints and then stands.
 * CalculateReportConnections walks the sections from the highest position to the lowest, consuming
 * the tripping length, summing counts and collecting warnings. DSSection uses
 * CalculateSectionConnections for its per-row values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SimulatorModel.Properties;

namespace SimulatorModel
{
    /// <summary>
    /// When Source is Unavailable, JointLength and JointsPerStand keep their default 0 and only
    /// Warning is meaningful.
    /// </summary>
    public class DrillStringConnectionParameters
    {
        public Double JointLength { get; set; }
        public Int32 JointsPerStand { get; set; }
        public DrillStringConnectionParameterSource Source { get; set; }
        public String Warning { get; set; }
    }

    public class DrillStringComponentConnectionResult
    {
        public Int64 JointCount { get; set; }
        public Int64 ConnectionCount { get; set; }
        public DrillStringConnectionParameterSource Source { get; set; }
        public String Warning { get; set; }
    }

    /// <summary>
    /// ConnectionCount is null when any processed section had unavailable parameters.
    /// </summary>
    public class DrillStringReportConnectionResult
    {
        public Int64? ConnectionCount { get; set; }
        public DrillStringConnectionCalculationMode Mode { get; set; }
        public IList<String> Warnings { get; private set; }

        public DrillStringReportConnectionResult()
        {
            Warnings = new List<String>();
        }
    }

    public static class DrillStringConnectionCalculator
    {
        /// <summary>
        /// Serves both as the smallest valid length and as the tolerance for snapping near-whole
        /// counts in RoundUp.
        /// </summary>
        private const Double Epsilon = 1e-8;
        /// <summary>
        /// The derived joint length is rig stand length divided by this; e.g. stand length 27 gives
        /// joints of 9.
        /// </summary>
        private const Int32 LegacyJointsPerStand = 3;

        public static DrillStringConnectionParameters ResolveParameters(DSSection section, Boolean isFirstRow, Double rigStandLength)
        {
            var hasExplicitLength = section != null && section._JointLength.HasValue;
            var hasExplicitJoints = section != null && section._JointsPerStand.HasValue;

            // Both explicit values present and valid: they are used as-is, with no warning.
            if (hasExplicitLength && hasExplicitJoints &&
                IsValidJointLength(section._JointLength.Value) &&
                IsValidJointsPerStand(section._JointsPerStand.Value))
            {
                return new DrillStringConnectionParameters
                {
                    JointLength = section._JointLength.Value,
                    JointsPerStand = section._JointsPerStand.Value,
                    Source = DrillStringConnectionParameterSource.Explicit
                };
            }

            String invalidWarning = null;
            // One or both values present but not usable together; the warning is kept and the
            // method falls back to derivation.
            if (hasExplicitLength || hasExplicitJoints)
            {
                invalidWarning = Resources.ConnectionParametersIncompleteOrInvalid;
            }

            // With no valid rig stand length there is nothing to derive from, so the result is
            // Unavailable, with the invalid-input warning prefixed when there is one.
            if (!IsValidRigStandLength(rigStandLength))
            {
                return new DrillStringConnectionParameters
                {
                    Source = DrillStringConnectionParameterSource.Unavailable,
                    Warning = String.IsNullOrEmpty(invalidWarning)
                        ? Resources.ConnectionParametersNeedRigStandLength
                        : invalidWarning + " " + Resources.ConnectionParametersNeedRigStandLength
                };
            }

            var derivedJointLength = rigStandLength / LegacyJointsPerStand;
            if (!IsValidJointLength(derivedJointLength))
            {
                return new DrillStringConnectionParameters
                {
                    Source = DrillStringConnectionParameterSource.Unavailable,
                    Warning = Resources.ConnectionParametersNeedRigStandLength
                };
            }

            var sectionLength = section != null ? section._Length : 0;
            // A non-first section shorter than one derived joint counts as a single joint of its
            // own length, one per stand; e.g. derived 9 and section 4 gives one connection. The
            // first row is excluded because the report loop may give it more than its own length.
            var useFirstRowDerivedParameters = !isFirstRow && sectionLength > 0 && sectionLength < derivedJointLength;

            return new DrillStringConnectionParameters
            {
                JointLength = useFirstRowDerivedParameters ? sectionLength : derivedJointLength,
                JointsPerStand = useFirstRowDerivedParameters ? 1 : LegacyJointsPerStand,
                Source = DrillStringConnectionParameterSource.LegacyDerived,
                Warning = String.IsNullOrEmpty(invalidWarning)
                    ? Resources.ConnectionParametersLegacyDerived
                    : invalidWarning
            };
        }

        public static DrillStringComponentConnectionResult CalculateComponentConnections(Double effectiveLength, DrillStringConnectionParameters parameters)
        {
            var result = new DrillStringComponentConnectionResult
            {
                Source = parameters != null ? parameters.Source : DrillStringConnectionParameterSource.Unavailable,
                Warning = parameters != null ? parameters.Warning : Resources.ConnectionParametersUnavailable
            };

            // A zero or negative length yields zero counts even when parameters are unavailable;
            // Source and Warning still come from the parameters.
            if (effectiveLength <= Epsilon)
            {
                result.JointCount = 0;
                result.ConnectionCount = 0;
                return result;
            }

            // Unusable parameters leave the counts at 0; callers must check Source to tell this
            // apart from a real zero.
            if (parameters == null ||
                parameters.Source == DrillStringConnectionParameterSource.Unavailable ||
                !IsValidJointLength(parameters.JointLength) ||
                !IsValidJointsPerStand(parameters.JointsPerStand))
            {
                return result;
            }

            // Example: length 100, joint 9 gives 11.11, so 12 joints; with 3 per stand that is 4
            // connections.
            result.JointCount = RoundUp(effectiveLength / parameters.JointLength);
            result.ConnectionCount = RoundUp(result.JointCount / (Double)parameters.JointsPerStand);
            return result;
        }

        public static DrillStringComponentConnectionResult CalculateSectionConnections(DSSection section, Double rigStandLength)
        {
            return CalculateComponentConnections(
                section != null ? section._Length : 0,
                ResolveParameters(section, IsFirstRow(section), rigStandLength));
        }

        public static DrillStringReportConnectionResult CalculateReportConnections(DrillString drillString, Double effectiveTrippingLength, Double rigStandLength)
        {
            var result = new DrillStringReportConnectionResult();
            if (drillString == null)
            {
                result.Mode = DrillStringConnectionCalculationMode.Unavailable;
                result.Warnings.Add(Resources.DrillStringRequired);
                return result;
            }

            // Sections are ordered by Position so index 0 is the first row and the loop can start
            // from the last.
            var sections = drillString.Sections.OrderBy(t => t.Position).ToList();
            if (sections.Count == 0 || effectiveTrippingLength <= Epsilon)
            {
                result.ConnectionCount = 0;
                result.Mode = DrillStringConnectionCalculationMode.LegacyDerived;
                return result;
            }

            Int64 connectionCount = 0;
            var hasExplicit = false;
            var hasLegacy = false;
            var hasUnavailable = false;
            var remainingLength = effectiveTrippingLength;

            // Each non-first section takes at most its own length, and the first row takes
            // whatever is left, even beyond its length; e.g. lengths 500 and 200 with tripping
            // 1000 give 200 then 800.
            for (var i = sections.Count - 1; i >= 0; i--)
            {
                // Once the length is used up, the remaining lower-position sections are skipped
                // and set no mode flags.
                if (remainingLength <= Epsilon)
                {
                    break;
                }

                var section = sections[i];
                var isFirstRow = i == 0;
                var sectionEffectiveLength = isFirstRow
                    ? remainingLength
                    : Math.Max(0, Math.Min(section._Length, remainingLength));

                remainingLength -= sectionEffectiveLength;

                var parameters = ResolveParameters(section, isFirstRow, rigStandLength);
                var componentResult = CalculateComponentConnections(sectionEffectiveLength, parameters);

                if (componentResult.Source == DrillStringConnectionParameterSource.Explicit)
                {
                    hasExplicit = true;
                }
                else if (componentResult.Source == DrillStringConnectionParameterSource.LegacyDerived)
                {
                    hasLegacy = true;
                }
                else
                {
                    hasUnavailable = true;
                }

                if (!String.IsNullOrEmpty(componentResult.Warning))
                {
                    // Each warning is prefixed with the section's ToString, and identical texts
                    // are added once.
                    var warning = String.Format("{0}: {1}", section, componentResult.Warning);
                    if (!result.Warnings.Contains(warning))
                    {
                        result.Warnings.Add(warning);
                    }
                }

                // Unavailable sections add nothing; the total then becomes null in any case.
                if (componentResult.Source != DrillStringConnectionParameterSource.Unavailable)
                {
                    connectionCount += componentResult.ConnectionCount;
                }
            }

            result.ConnectionCount = hasUnavailable ? (Int64?)null : connectionCount;
            result.Mode = ResolveMode(hasExplicit, hasLegacy, hasUnavailable);

            return result;
        }

        public static Boolean IsValidJointLength(Double value)
        {
            return value > Epsilon && !Double.IsNaN(value) && !Double.IsInfinity(value);
        }

        public static Boolean IsValidJointsPerStand(Int32 value)
        {
            return value >= 1;
        }

        public static Boolean IsValidRigStandLength(Double value)
        {
            return IsValidJointLength(value);
        }

        private static Int64 RoundUp(Double value)
        {
            // Values at or below Epsilon count as zero, so a tiny remainder adds no joint.
            if (value <= Epsilon)
            {
                return 0;
            }

            var rounded = Math.Round(value);
            // Snaps values within Epsilon of a whole number, so floating error such as
            // 3.0000000001 gives 3 rather than 4.
            if (Math.Abs(value - rounded) <= Epsilon)
            {
                return Convert.ToInt64(rounded);
            }

            return Convert.ToInt64(Math.Ceiling(value));
        }

        private static Boolean IsFirstRow(DSSection section)
        {
            // Without an owner or with no sibling sections a section is never treated as the first
            // row.
            if (section == null || section.DrillString == null || section.DrillString.Sections.Count == 0)
            {
                return false;
            }

            return section.Position == section.DrillString.Sections.Min(t => t.Position);
        }

        private static DrillStringConnectionCalculationMode ResolveMode(Boolean hasExplicit, Boolean hasLegacy, Boolean hasUnavailable)
        {
            // Precedence: any unavailable section wins, then explicit plus legacy is Mixed, then
            // Explicit; otherwise LegacyDerived.
            if (hasUnavailable)
            {
                return DrillStringConnectionCalculationMode.Unavailable;
            }

            if (hasExplicit && hasLegacy)
            {
                return DrillStringConnectionCalculationMode.Mixed;
            }

            if (hasExplicit)
            {
                return DrillStringConnectionCalculationMode.Explicit;
            }

            return DrillStringConnectionCalculationMode.LegacyDerived;
        }
    }
}
