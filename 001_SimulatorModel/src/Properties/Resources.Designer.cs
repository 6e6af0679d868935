namespace SimulatorModel.Properties {
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SimulatorModel.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AbortedDueCriticalError {
            get {
                return ResourceManager.GetString("AbortedDueCriticalError", resourceCulture);
            }
        }
        
        public static string ActiveMode {
            get {
                return ResourceManager.GetString("ActiveMode", resourceCulture);
            }
        }
        
        public static string Activity {
            get {
                return ResourceManager.GetString("Activity", resourceCulture);
            }
        }
        
        public static string ActualHoleDepth {
            get {
                return ResourceManager.GetString("ActualHoleDepth", resourceCulture);
            }
        }
        
        public static string Additional {
            get {
                return ResourceManager.GetString("Additional", resourceCulture);
            }
        }
        
        public static string AdditionalNozzles {
            get {
                return ResourceManager.GetString("AdditionalNozzles", resourceCulture);
            }
        }
        
        public static string AdditionalProperties {
            get {
                return ResourceManager.GetString("AdditionalProperties", resourceCulture);
            }
        }
        
        public static string AddTimeForCirculation {
            get {
                return ResourceManager.GetString("AddTimeForCirculation", resourceCulture);
            }
        }
        
        public static string Air {
            get {
                return ResourceManager.GetString("Air", resourceCulture);
            }
        }
        
        public static string AirGap {
            get {
                return ResourceManager.GetString("AirGap", resourceCulture);
            }
        }
        
        public static string Angle {
            get {
                return ResourceManager.GetString("Angle", resourceCulture);
            }
        }
        
        public static string AnnularSections {
            get {
                return ResourceManager.GetString("AnnularSections", resourceCulture);
            }
        }
        
        public static string AnnularsVolume {
            get {
                return ResourceManager.GetString("AnnularsVolume", resourceCulture);
            }
        }
        
        public static string AnnularVel {
            get {
                return ResourceManager.GetString("AnnularVel", resourceCulture);
            }
        }
        
        public static string Annulus {
            get {
                return ResourceManager.GetString("Annulus", resourceCulture);
            }
        }
        
        public static string AnnulusPressureLosses {
            get {
                return ResourceManager.GetString("AnnulusPressureLosses", resourceCulture);
            }
        }
        
        public static string At100rpm {
            get {
                return ResourceManager.GetString("At100rpm", resourceCulture);
            }
        }
        
        public static string At200rpm {
            get {
                return ResourceManager.GetString("At200rpm", resourceCulture);
            }
        }
        
        public static string At300rpm {
            get {
                return ResourceManager.GetString("At300rpm", resourceCulture);
            }
        }
        
        public static string At3rpm {
            get {
                return ResourceManager.GetString("At3rpm", resourceCulture);
            }
        }
        
        public static string At600rpm {
            get {
                return ResourceManager.GetString("At600rpm", resourceCulture);
            }
        }
        
        public static string At6rpm {
            get {
                return ResourceManager.GetString("At6rpm", resourceCulture);
            }
        }
        
        public static string AtBit {
            get {
                return ResourceManager.GetString("AtBit", resourceCulture);
            }
        }
        
        public static string AtBottom {
            get {
                return ResourceManager.GetString("AtBottom", resourceCulture);
            }
        }
        
        public static string AtDepth_F3 {
            get {
                return ResourceManager.GetString("AtDepth_F3", resourceCulture);
            }
        }
        
        public static string AtDepth_F4 {
            get {
                return ResourceManager.GetString("AtDepth_F4", resourceCulture);
            }
        }
        
        public static string AtShoe {
            get {
                return ResourceManager.GetString("AtShoe", resourceCulture);
            }
        }
        
        public static string AtTheEndOfInterval {
            get {
                return ResourceManager.GetString("AtTheEndOfInterval", resourceCulture);
            }
        }
        
        public static string Auto {
            get {
                return ResourceManager.GetString("Auto", resourceCulture);
            }
        }
        
        public static string AvgSolidsSpecificGravity {
            get {
                return ResourceManager.GetString("AvgSolidsSpecificGravity", resourceCulture);
            }
        }
        
        public static string AvgSpGravity {
            get {
                return ResourceManager.GetString("AvgSpGravity", resourceCulture);
            }
        }
        
        public static string AvoidTurbulentFlow {
            get {
                return ResourceManager.GetString("AvoidTurbulentFlow", resourceCulture);
            }
        }
        
        public static string Azimuth {
            get {
                return ResourceManager.GetString("Azimuth", resourceCulture);
            }
        }
        
        public static string BackPressure {
            get {
                return ResourceManager.GetString("BackPressure", resourceCulture);
            }
        }
        
        public static string BackPressureDesc {
            get {
                return ResourceManager.GetString("BackPressureDesc", resourceCulture);
            }
        }
        
        public static string BaseOil {
            get {
                return ResourceManager.GetString("BaseOil", resourceCulture);
            }
        }
        
        public static string BaseOilRequired {
            get {
                return ResourceManager.GetString("BaseOilRequired", resourceCulture);
            }
        }
        
        public static string BaseOilSpecificGravity {
            get {
                return ResourceManager.GetString("BaseOilSpecificGravity", resourceCulture);
            }
        }
        
        public static string BedHeight {
            get {
                return ResourceManager.GetString("BedHeight", resourceCulture);
            }
        }
        
        public static string BehindCasing {
            get {
                return ResourceManager.GetString("BehindCasing", resourceCulture);
            }
        }
        
        public static string BHA {
            get {
                return ResourceManager.GetString("BHA", resourceCulture);
            }
        }
        
        public static string Bit {
            get {
                return ResourceManager.GetString("Bit", resourceCulture);
            }
        }
        
        public static string BitDepth {
            get {
                return ResourceManager.GetString("BitDepth", resourceCulture);
            }
        }
        
        public static string BitHP {
            get {
                return ResourceManager.GetString("BitHP", resourceCulture);
            }
        }
        
        public static string BitHydraulics {
            get {
                return ResourceManager.GetString("BitHydraulics", resourceCulture);
            }
        }
        
        public static string BitHydraulicsPressureLosses {
            get {
                return ResourceManager.GetString("BitHydraulicsPressureLosses", resourceCulture);
            }
        }
        
        public static string BitInfo {
            get {
                return ResourceManager.GetString("BitInfo", resourceCulture);
            }
        }
        
        public static string BitJet {
            get {
                return ResourceManager.GetString("BitJet", resourceCulture);
            }
        }
        
        public static string BitJets {
            get {
                return ResourceManager.GetString("BitJets", resourceCulture);
            }
        }
        
        public static string BitJetsOptimization {
            get {
                return ResourceManager.GetString("BitJetsOptimization", resourceCulture);
            }
        }
        
        public static string BitMD {
            get {
                return ResourceManager.GetString("BitMD", resourceCulture);
            }
        }
        
        public static string BitNozzles {
            get {
                return ResourceManager.GetString("BitNozzles", resourceCulture);
            }
        }
        
        public static string BitPosition {
            get {
                return ResourceManager.GetString("BitPosition", resourceCulture);
            }
        }
        
        public static string BitSize {
            get {
                return ResourceManager.GetString("BitSize", resourceCulture);
            }
        }
        
        public static string BitSizeGThZero {
            get {
                return ResourceManager.GetString("BitSizeGThZero", resourceCulture);
            }
        }
        
        public static string BitSizeLessThanHole_F2 {
            get {
                return ResourceManager.GetString("BitSizeLessThanHole_F2", resourceCulture);
            }
        }
        
        public static string BitSizes {
            get {
                return ResourceManager.GetString("BitSizes", resourceCulture);
            }
        }
        
        public static string BitTVD {
            get {
                return ResourceManager.GetString("BitTVD", resourceCulture);
            }
        }
        
        public static string Bottom {
            get {
                return ResourceManager.GetString("Bottom", resourceCulture);
            }
        }
        
        public static string BottomConnection {
            get {
                return ResourceManager.GetString("BottomConnection", resourceCulture);
            }
        }
        
        public static string BottomHole {
            get {
                return ResourceManager.GetString("BottomHole", resourceCulture);
            }
        }
        
        public static string BottomHoleTemperature {
            get {
                return ResourceManager.GetString("BottomHoleTemperature", resourceCulture);
            }
        }
        
        public static string BottomLastModeShouldBeEqual_F1 {
            get {
                return ResourceManager.GetString("BottomLastModeShouldBeEqual_F1", resourceCulture);
            }
        }
        
        public static string BottomMD {
            get {
                return ResourceManager.GetString("BottomMD", resourceCulture);
            }
        }
        
        public static string BottomOfIntervalGreaterThanEnd {
            get {
                return ResourceManager.GetString("BottomOfIntervalGreaterThanEnd", resourceCulture);
            }
        }
        
        public static string BottomOfModeShouldNotBeGreaterThan_F1 {
            get {
                return ResourceManager.GetString("BottomOfModeShouldNotBeGreaterThan_F1", resourceCulture);
            }
        }
        
        public static string BottomRSCType {
            get {
                return ResourceManager.GetString("BottomRSCType", resourceCulture);
            }
        }
        
        public static string BottomShouldBeGreaterThanTop {
            get {
                return ResourceManager.GetString("BottomShouldBeGreaterThanTop", resourceCulture);
            }
        }
        
        public static string BottomTVD {
            get {
                return ResourceManager.GetString("BottomTVD", resourceCulture);
            }
        }
        
        public static string Box {
            get {
                return ResourceManager.GetString("Box", resourceCulture);
            }
        }
        
        public static string BrineContent {
            get {
                return ResourceManager.GetString("BrineContent", resourceCulture);
            }
        }
        
        public static string BrineSpecificGravity {
            get {
                return ResourceManager.GetString("BrineSpecificGravity", resourceCulture);
            }
        }
        
        public static string BrineTypeRequired {
            get {
                return ResourceManager.GetString("BrineTypeRequired", resourceCulture);
            }
        }
        
        public static string BuildDataset {
            get {
                return ResourceManager.GetString("BuildDataset", resourceCulture);
            }
        }
        
        public static string BuildDataSetForVarietyROPAndFlowRate {
            get {
                return ResourceManager.GetString("BuildDataSetForVarietyROPAndFlowRate", resourceCulture);
            }
        }
        
        public static string BuildingProfileMaxVelocities {
            get {
                return ResourceManager.GetString("BuildingProfileMaxVelocities", resourceCulture);
            }
        }
        
        public static string BuildingProfileOfMaximumFlowRate {
            get {
                return ResourceManager.GetString("BuildingProfileOfMaximumFlowRate", resourceCulture);
            }
        }
        
        public static string ByMD {
            get {
                return ResourceManager.GetString("ByMD", resourceCulture);
            }
        }
        
        public static string ByMDDescription {
            get {
                return ResourceManager.GetString("ByMDDescription", resourceCulture);
            }
        }
        
        public static string ByTVD {
            get {
                return ResourceManager.GetString("ByTVD", resourceCulture);
            }
        }
        
        public static string ByTVDDescription {
            get {
                return ResourceManager.GetString("ByTVDDescription", resourceCulture);
            }
        }
        
        public static string CalcReading {
            get {
                return ResourceManager.GetString("CalcReading", resourceCulture);
            }
        }
        
        public static string CalcReadings {
            get {
                return ResourceManager.GetString("CalcReadings", resourceCulture);
            }
        }
        
        public static string Calculation {
            get {
                return ResourceManager.GetString("Calculation", resourceCulture);
            }
        }
        
        public static string CalculationSettings {
            get {
                return ResourceManager.GetString("CalculationSettings", resourceCulture);
            }
        }
        
        public static string Capacity {
            get {
                return ResourceManager.GetString("Capacity", resourceCulture);
            }
        }
        
        public static string Casing_F1 {
            get {
                return ResourceManager.GetString("Casing_F1", resourceCulture);
            }
        }
        
        public static string CasingInstalled {
            get {
                return ResourceManager.GetString("CasingInstalled", resourceCulture);
            }
        }
        
        public static string CasingRunning {
            get {
                return ResourceManager.GetString("CasingRunning", resourceCulture);
            }
        }
        
        public static string CasingRunningOE {
            get {
                return ResourceManager.GetString("CasingRunningOE", resourceCulture);
            }
        }
        
        public static string CasingString {
            get {
                return ResourceManager.GetString("CasingString", resourceCulture);
            }
        }
        
        public static string CatcherSub {
            get {
                return ResourceManager.GetString("CatcherSub", resourceCulture);
            }
        }
        
        public static string CCI {
            get {
                return ResourceManager.GetString("CCI", resourceCulture);
            }
        }
        
        public static string CementBehind {
            get {
                return ResourceManager.GetString("CementBehind", resourceCulture);
            }
        }
        
        public static string CementBehindIsRequired {
            get {
                return ResourceManager.GetString("CementBehindIsRequired", resourceCulture);
            }
        }
        
        public static string Central {
            get {
                return ResourceManager.GetString("Central", resourceCulture);
            }
        }
        
        public static string CentralNozzleSize {
            get {
                return ResourceManager.GetString("CentralNozzleSize", resourceCulture);
            }
        }
        
        public static string CheckPoint {
            get {
                return ResourceManager.GetString("CheckPoint", resourceCulture);
            }
        }
        
        public static string CheckPoints {
            get {
                return ResourceManager.GetString("CheckPoints", resourceCulture);
            }
        }
        
        public static string Circulation {
            get {
                return ResourceManager.GetString("Circulation", resourceCulture);
            }
        }
        
        public static string CirculationSub {
            get {
                return ResourceManager.GetString("CirculationSub", resourceCulture);
            }
        }
        
        public static string CirculationSystem {
            get {
                return ResourceManager.GetString("CirculationSystem", resourceCulture);
            }
        }
        
        public static string CirculationTime {
            get {
                return ResourceManager.GetString("CirculationTime", resourceCulture);
            }
        }
        
        public static string CirculationTimeDesc {
            get {
                return ResourceManager.GetString("CirculationTimeDesc", resourceCulture);
            }
        }
        
        public static string CirculationVolume {
            get {
                return ResourceManager.GetString("CirculationVolume", resourceCulture);
            }
        }
        
        public static string CloseEnd {
            get {
                return ResourceManager.GetString("CloseEnd", resourceCulture);
            }
        }
        
        public static string Column {
            get {
                return ResourceManager.GetString("Column", resourceCulture);
            }
        }
        
        public static string ColumnCapacityDesc {
            get {
                return ResourceManager.GetString("ColumnCapacityDesc", resourceCulture);
            }
        }
        
        public static string ColumnDisplacedVolumeDesc {
            get {
                return ResourceManager.GetString("ColumnDisplacedVolumeDesc", resourceCulture);
            }
        }
        
        public static string ColumnMustHaveSections {
            get {
                return ResourceManager.GetString("ColumnMustHaveSections", resourceCulture);
            }
        }
        
        public static string ColumnSpeedExceedMaximumAllowed {
            get {
                return ResourceManager.GetString("ColumnSpeedExceedMaximumAllowed", resourceCulture);
            }
        }
        
        public static string ColumnVolumeDesc {
            get {
                return ResourceManager.GetString("ColumnVolumeDesc", resourceCulture);
            }
        }
        
        public static string Combine {
            get {
                return ResourceManager.GetString("Combine", resourceCulture);
            }
        }
        
        public static string Comment {
            get {
                return ResourceManager.GetString("Comment", resourceCulture);
            }
        }
        
        public static string Companies {
            get {
                return ResourceManager.GetString("Companies", resourceCulture);
            }
        }
        
        public static string Company {
            get {
                return ResourceManager.GetString("Company", resourceCulture);
            }
        }
        
        public static string CompletedIntervals {
            get {
                return ResourceManager.GetString("CompletedIntervals", resourceCulture);
            }
        }
        
        public static string Component {
            get {
                return ResourceManager.GetString("Component", resourceCulture);
            }
        }
        
        public static string ComponentIntersectedWithHoleSection {
            get {
                return ResourceManager.GetString("ComponentIntersectedWithHoleSection", resourceCulture);
            }
        }
        
        public static string Components {
            get {
                return ResourceManager.GetString("Components", resourceCulture);
            }
        }
        
        public static string ComponentsColumn {
            get {
                return ResourceManager.GetString("ComponentsColumn", resourceCulture);
            }
        }
        
        public static string CompressibilityFactors {
            get {
                return ResourceManager.GetString("CompressibilityFactors", resourceCulture);
            }
        }
        
        public static string CompressibilityFactorsNotSpecifiedForOilBase_F1 {
            get {
                return ResourceManager.GetString("CompressibilityFactorsNotSpecifiedForOilBase_F1", resourceCulture);
            }
        }
        
        public static string CompressibilityFactorsNotSpecifiedForWaterBrine_F1 {
            get {
                return ResourceManager.GetString("CompressibilityFactorsNotSpecifiedForWaterBrine_F1", resourceCulture);
            }
        }
        
        public static string Compression {
            get {
                return ResourceManager.GetString("Compression", resourceCulture);
            }
        }
        
        public static string Conductor {
            get {
                return ResourceManager.GetString("Conductor", resourceCulture);
            }
        }
        
        public static string ConductorCasing {
            get {
                return ResourceManager.GetString("ConductorCasing", resourceCulture);
            }
        }
        
        public static string ConductorDepthGTOERKBDepth {
            get {
                return ResourceManager.GetString("ConductorDepthGTOERKBDepth", resourceCulture);
            }
        }
        
        public static string Connection {
            get {
                return ResourceManager.GetString("Connection", resourceCulture);
            }
        }
        
        public static string Connection_F1 {
            get {
                return ResourceManager.GetString("Connection_F1", resourceCulture);
            }
        }
        
        public static string ConnectionCalculationMode {
            get {
                return ResourceManager.GetString("ConnectionCalculationMode", resourceCulture);
            }
        }
        
        public static string ConnectionCalculationModeExplicit {
            get {
                return ResourceManager.GetString("ConnectionCalculationModeExplicit", resourceCulture);
            }
        }
        
        public static string ConnectionCalculationModeLegacyDerived {
            get {
                return ResourceManager.GetString("ConnectionCalculationModeLegacyDerived", resourceCulture);
            }
        }
        
        public static string ConnectionCalculationModeMixed {
            get {
                return ResourceManager.GetString("ConnectionCalculationModeMixed", resourceCulture);
            }
        }
        
        public static string ConnectionCalculationModeUnavailable {
            get {
                return ResourceManager.GetString("ConnectionCalculationModeUnavailable", resourceCulture);
            }
        }
        
        public static string ConnectionParametersIncompleteOrInvalid {
            get {
                return ResourceManager.GetString("ConnectionParametersIncompleteOrInvalid", resourceCulture);
            }
        }
        
        public static string ConnectionParametersLegacyDerived {
            get {
                return ResourceManager.GetString("ConnectionParametersLegacyDerived", resourceCulture);
            }
        }
        
        public static string ConnectionParametersNeedRigStandLength {
            get {
                return ResourceManager.GetString("ConnectionParametersNeedRigStandLength", resourceCulture);
            }
        }
        
        public static string ConnectionParametersUnavailable {
            get {
                return ResourceManager.GetString("ConnectionParametersUnavailable", resourceCulture);
            }
        }
        
        public static string JointLengthMustBeGreaterThanZero {
            get {
                return ResourceManager.GetString("JointLengthMustBeGreaterThanZero", resourceCulture);
            }
        }
        
        public static string JointsPerStandMustBePositiveWholeNumber {
            get {
                return ResourceManager.GetString("JointsPerStandMustBePositiveWholeNumber", resourceCulture);
            }
        }
        
        public static string LMWCouplingNotConverged_F2 {
            get {
                return ResourceManager.GetString("LMWCouplingNotConverged_F2", resourceCulture);
            }
        }
        
        public static string LMWCouplingStateFellBack {
            get {
                return ResourceManager.GetString("LMWCouplingStateFellBack", resourceCulture);
            }
        }
        
        public static string LMWCouplingStateNoFlow {
            get {
                return ResourceManager.GetString("LMWCouplingStateNoFlow", resourceCulture);
            }
        }
        
        public static string LMWCouplingStateOff {
            get {
                return ResourceManager.GetString("LMWCouplingStateOff", resourceCulture);
            }
        }
        
        public static string LMWCouplingStateOn {
            get {
                return ResourceManager.GetString("LMWCouplingStateOn", resourceCulture);
            }
        }
        
        public static string LMWFromCirculatingPressure {
            get {
                return ResourceManager.GetString("LMWFromCirculatingPressure", resourceCulture);
            }
        }
        
        public static string ConnectionTime {
            get {
                return ResourceManager.GetString("ConnectionTime", resourceCulture);
            }
        }
        
        public static string ConnectionTimeDesc {
            get {
                return ResourceManager.GetString("ConnectionTimeDesc", resourceCulture);
            }
        }
        
        public static string ConnectionType {
            get {
                return ResourceManager.GetString("ConnectionType", resourceCulture);
            }
        }
        
        public static string ConnectionTypes {
            get {
                return ResourceManager.GetString("ConnectionTypes", resourceCulture);
            }
        }
        
        public static string ConsistencyIndex {
            get {
                return ResourceManager.GetString("ConsistencyIndex", resourceCulture);
            }
        }
        
        public static string ConstantDifference {
            get {
                return ResourceManager.GetString("ConstantDifference", resourceCulture);
            }
        }
        
        public static string ConstantFlowArea {
            get {
                return ResourceManager.GetString("ConstantFlowArea", resourceCulture);
            }
        }
        
        public static string ConstantInjection {
            get {
                return ResourceManager.GetString("ConstantInjection", resourceCulture);
            }
        }
        
        public static string ConstantNozzlesFlowArea {
            get {
                return ResourceManager.GetString("ConstantNozzlesFlowArea", resourceCulture);
            }
        }
        
        public static string ConstructionPhaseSTError_F2 {
            get {
                return ResourceManager.GetString("ConstructionPhaseSTError_F2", resourceCulture);
            }
        }
        
        public static string Contacts {
            get {
                return ResourceManager.GetString("Contacts", resourceCulture);
            }
        }
        
        public static string Content {
            get {
                return ResourceManager.GetString("Content", resourceCulture);
            }
        }
        
        public static string Contractor {
            get {
                return ResourceManager.GetString("Contractor", resourceCulture);
            }
        }
        
        public static string Converter {
            get {
                return ResourceManager.GetString("Converter", resourceCulture);
            }
        }
        
        public static string CreationDate {
            get {
                return ResourceManager.GetString("CreationDate", resourceCulture);
            }
        }
        
        public static string CritFlRate {
            get {
                return ResourceManager.GetString("CritFlRate", resourceCulture);
            }
        }
        
        public static string CriticalFlowRate {
            get {
                return ResourceManager.GetString("CriticalFlowRate", resourceCulture);
            }
        }
        
        public static string CriticalVelocity {
            get {
                return ResourceManager.GetString("CriticalVelocity", resourceCulture);
            }
        }
        
        public static string CritVel {
            get {
                return ResourceManager.GetString("CritVel", resourceCulture);
            }
        }
        
        public static string Crossover {
            get {
                return ResourceManager.GetString("Crossover", resourceCulture);
            }
        }
        
        public static string Cumulative {
            get {
                return ResourceManager.GetString("Cumulative", resourceCulture);
            }
        }
        
        public static string CumulativeChange {
            get {
                return ResourceManager.GetString("CumulativeChange", resourceCulture);
            }
        }
        
        public static string CumulativeLength {
            get {
                return ResourceManager.GetString("CumulativeLength", resourceCulture);
            }
        }
        
        public static string CumulativeMass {
            get {
                return ResourceManager.GetString("CumulativeMass", resourceCulture);
            }
        }
        
        public static string CumulativeVolume {
            get {
                return ResourceManager.GetString("CumulativeVolume", resourceCulture);
            }
        }
        
        public static string CurrentActivity {
            get {
                return ResourceManager.GetString("CurrentActivity", resourceCulture);
            }
        }
        
        public static string CurrentTotalDepth {
            get {
                return ResourceManager.GetString("CurrentTotalDepth", resourceCulture);
            }
        }
        
        public static string CustomOptimization {
            get {
                return ResourceManager.GetString("CustomOptimization", resourceCulture);
            }
        }
        
        public static string Cuttings {
            get {
                return ResourceManager.GetString("Cuttings", resourceCulture);
            }
        }
        
        public static string CuttingsBed {
            get {
                return ResourceManager.GetString("CuttingsBed", resourceCulture);
            }
        }
        
        public static string CuttingsBedHeight {
            get {
                return ResourceManager.GetString("CuttingsBedHeight", resourceCulture);
            }
        }
        
        public static string CuttingsConc {
            get {
                return ResourceManager.GetString("CuttingsConc", resourceCulture);
            }
        }
        
        public static string CuttingsConcentration {
            get {
                return ResourceManager.GetString("CuttingsConcentration", resourceCulture);
            }
        }
        
        public static string CuttingsInBed {
            get {
                return ResourceManager.GetString("CuttingsInBed", resourceCulture);
            }
        }
        
        public static string CuttingsInBedDesc {
            get {
                return ResourceManager.GetString("CuttingsInBedDesc", resourceCulture);
            }
        }
        
        public static string CuttingsVolume {
            get {
                return ResourceManager.GetString("CuttingsVolume", resourceCulture);
            }
        }
        
        public static string CuttingsVolumeLTh_F1 {
            get {
                return ResourceManager.GetString("CuttingsVolumeLTh_F1", resourceCulture);
            }
        }
        
        public static string DataByDepth {
            get {
                return ResourceManager.GetString("DataByDepth", resourceCulture);
            }
        }
        
        public static string DataForPressureLossCalculations {
            get {
                return ResourceManager.GetString("DataForPressureLossCalculations", resourceCulture);
            }
        }
        
        public static string DataIn {
            get {
                return ResourceManager.GetString("DataIn", resourceCulture);
            }
        }
        
        public static string DataSetForAnalysis {
            get {
                return ResourceManager.GetString("DataSetForAnalysis", resourceCulture);
            }
        }
        
        public static string DataVsDepths {
            get {
                return ResourceManager.GetString("DataVsDepths", resourceCulture);
            }
        }
        
        public static string DataVsFlowRate {
            get {
                return ResourceManager.GetString("DataVsFlowRate", resourceCulture);
            }
        }
        
        public static string DataVsFlowRateAndROP {
            get {
                return ResourceManager.GetString("DataVsFlowRateAndROP", resourceCulture);
            }
        }
        
        public static string DefaultPhisicalProperties {
            get {
                return ResourceManager.GetString("DefaultPhisicalProperties", resourceCulture);
            }
        }
        
        public static string DefaultValueUsed {
            get {
                return ResourceManager.GetString("DefaultValueUsed", resourceCulture);
            }
        }
        
        public static string Densities {
            get {
                return ResourceManager.GetString("Densities", resourceCulture);
            }
        }
        
        public static string DensitiesAtBottom {
            get {
                return ResourceManager.GetString("DensitiesAtBottom", resourceCulture);
            }
        }
        
        public static string DensitiesAtShoe {
            get {
                return ResourceManager.GetString("DensitiesAtShoe", resourceCulture);
            }
        }
        
        public static string Density {
            get {
                return ResourceManager.GetString("Density", resourceCulture);
            }
        }
        
        public static string Depth {
            get {
                return ResourceManager.GetString("Depth", resourceCulture);
            }
        }
        
        public static string DepthesFromAndToEqual {
            get {
                return ResourceManager.GetString("DepthesFromAndToEqual", resourceCulture);
            }
        }
        
        public static string Depths {
            get {
                return ResourceManager.GetString("Depths", resourceCulture);
            }
        }
        
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        public static string Design {
            get {
                return ResourceManager.GetString("Design", resourceCulture);
            }
        }
        
        public static string DeviationSurvey {
            get {
                return ResourceManager.GetString("DeviationSurvey", resourceCulture);
            }
        }
        
        public static string Diameter {
            get {
                return ResourceManager.GetString("Diameter", resourceCulture);
            }
        }
        
        public static string DifferentialPressure {
            get {
                return ResourceManager.GetString("DifferentialPressure", resourceCulture);
            }
        }
        
        public static string DifferentialPressureDesc {
            get {
                return ResourceManager.GetString("DifferentialPressureDesc", resourceCulture);
            }
        }
        
        public static string Direction {
            get {
                return ResourceManager.GetString("Direction", resourceCulture);
            }
        }
        
        public static string DirectionalTool {
            get {
                return ResourceManager.GetString("DirectionalTool", resourceCulture);
            }
        }
        
        public static string DisbPressure {
            get {
                return ResourceManager.GetString("DisbPressure", resourceCulture);
            }
        }
        
        public static string DisplacedVolume {
            get {
                return ResourceManager.GetString("DisplacedVolume", resourceCulture);
            }
        }
        
        public static string Displacement {
            get {
                return ResourceManager.GetString("Displacement", resourceCulture);
            }
        }
        
        public static string DisplacementOptimization {
            get {
                return ResourceManager.GetString("DisplacementOptimization", resourceCulture);
            }
        }
        
        public static string DisplacementOptimizationDesc {
            get {
                return ResourceManager.GetString("DisplacementOptimizationDesc", resourceCulture);
            }
        }
        
        public static string DownholeEq {
            get {
                return ResourceManager.GetString("DownholeEq", resourceCulture);
            }
        }
        
        public static string DownHoleEqPressLosses {
            get {
                return ResourceManager.GetString("DownHoleEqPressLosses", resourceCulture);
            }
        }
        
        public static string DownholeEquipment {
            get {
                return ResourceManager.GetString("DownholeEquipment", resourceCulture);
            }
        }
        
        public static string DownholeEquipmentPressureLosses {
            get {
                return ResourceManager.GetString("DownholeEquipmentPressureLosses", resourceCulture);
            }
        }
        
        public static string DrawdownOverbalance {
            get {
                return ResourceManager.GetString("DrawdownOverbalance", resourceCulture);
            }
        }
        
        public static string Drilling {
            get {
                return ResourceManager.GetString("Drilling", resourceCulture);
            }
        }
        
        public static string DrillingFluids {
            get {
                return ResourceManager.GetString("DrillingFluids", resourceCulture);
            }
        }
        
        public static string DrillingInterval {
            get {
                return ResourceManager.GetString("DrillingInterval", resourceCulture);
            }
        }
        
        public static string DrillingMode {
            get {
                return ResourceManager.GetString("DrillingMode", resourceCulture);
            }
        }
        
        public static string DrillingModeTest {
            get {
                return ResourceManager.GetString("DrillingModeTest", resourceCulture);
            }
        }
        
        public static string DrillingModeTestDesc {
            get {
                return ResourceManager.GetString("DrillingModeTestDesc", resourceCulture);
            }
        }
        
        public static string DrillingOperations {
            get {
                return ResourceManager.GetString("DrillingOperations", resourceCulture);
            }
        }
        
        public static string DrillingOperationsNotDescribed {
            get {
                return ResourceManager.GetString("DrillingOperationsNotDescribed", resourceCulture);
            }
        }
        
        public static string DrillingParameters {
            get {
                return ResourceManager.GetString("DrillingParameters", resourceCulture);
            }
        }
        
        public static string DrillingProcess {
            get {
                return ResourceManager.GetString("DrillingProcess", resourceCulture);
            }
        }
        
        public static string DrillingProgress {
            get {
                return ResourceManager.GetString("DrillingProgress", resourceCulture);
            }
        }
        
        public static string DrillingSolids {
            get {
                return ResourceManager.GetString("DrillingSolids", resourceCulture);
            }
        }
        
        public static string DrillingTool {
            get {
                return ResourceManager.GetString("DrillingTool", resourceCulture);
            }
        }
        
        public static string DrillingTools {
            get {
                return ResourceManager.GetString("DrillingTools", resourceCulture);
            }
        }
        
        public static string DrillString {
            get {
                return ResourceManager.GetString("DrillString", resourceCulture);
            }
        }
        
        public static string DrillStringAssembly {
            get {
                return ResourceManager.GetString("DrillStringAssembly", resourceCulture);
            }
        }
        
        public static string DrillStringPressureLosses {
            get {
                return ResourceManager.GetString("DrillStringPressureLosses", resourceCulture);
            }
        }
        
        public static string DrillStringRequired {
            get {
                return ResourceManager.GetString("DrillStringRequired", resourceCulture);
            }
        }
        
        public static string DrillStringRotation {
            get {
                return ResourceManager.GetString("DrillStringRotation", resourceCulture);
            }
        }
        
        public static string DrillStrings {
            get {
                return ResourceManager.GetString("DrillStrings", resourceCulture);
            }
        }
        
        public static string DrillStringSection {
            get {
                return ResourceManager.GetString("DrillStringSection", resourceCulture);
            }
        }
        
        public static string DrillStringSpeed_F2 {
            get {
                return ResourceManager.GetString("DrillStringSpeed_F2", resourceCulture);
            }
        }
        
        public static string DrStringID {
            get {
                return ResourceManager.GetString("DrStringID", resourceCulture);
            }
        }
        
        public static string DrStringOD {
            get {
                return ResourceManager.GetString("DrStringOD", resourceCulture);
            }
        }
        
        public static string DSPOOH {
            get {
                return ResourceManager.GetString("DSPOOH", resourceCulture);
            }
        }
        
        public static string DSRequiredForDrilling {
            get {
                return ResourceManager.GetString("DSRequiredForDrilling", resourceCulture);
            }
        }
        
        public static string DSRIH {
            get {
                return ResourceManager.GetString("DSRIH", resourceCulture);
            }
        }
        
        public static string DTMustBeBeforeEndComponent {
            get {
                return ResourceManager.GetString("DTMustBeBeforeEndComponent", resourceCulture);
            }
        }
        
        public static string DTMustEndString {
            get {
                return ResourceManager.GetString("DTMustEndString", resourceCulture);
            }
        }
        
        public static string Duration {
            get {
                return ResourceManager.GetString("Duration", resourceCulture);
            }
        }
        
        public static string DurationAnalysis {
            get {
                return ResourceManager.GetString("DurationAnalysis", resourceCulture);
            }
        }
        
        public static string DurationAnalysisDesc {
            get {
                return ResourceManager.GetString("DurationAnalysisDesc", resourceCulture);
            }
        }
        
        public static string Dynamic {
            get {
                return ResourceManager.GetString("Dynamic", resourceCulture);
            }
        }
        
        public static string DynamicConstInlet {
            get {
                return ResourceManager.GetString("DynamicConstInlet", resourceCulture);
            }
        }
        
        public static string DynamicConstInletDesc {
            get {
                return ResourceManager.GetString("DynamicConstInletDesc", resourceCulture);
            }
        }
        
        public static string DynamicFloatInlet {
            get {
                return ResourceManager.GetString("DynamicFloatInlet", resourceCulture);
            }
        }
        
        public static string DynamicFloatInletDesc {
            get {
                return ResourceManager.GetString("DynamicFloatInletDesc", resourceCulture);
            }
        }
        
        public static string DynamicPressure {
            get {
                return ResourceManager.GetString("DynamicPressure", resourceCulture);
            }
        }
        
        public static string DynamicPressureDesc {
            get {
                return ResourceManager.GetString("DynamicPressureDesc", resourceCulture);
            }
        }
        
        public static string DynamicViscosity {
            get {
                return ResourceManager.GetString("DynamicViscosity", resourceCulture);
            }
        }
        
        public static string Eccentricity {
            get {
                return ResourceManager.GetString("Eccentricity", resourceCulture);
            }
        }
        
        public static string ECD {
            get {
                return ResourceManager.GetString("ECD", resourceCulture);
            }
        }
        
        public static string ECDatBit {
            get {
                return ResourceManager.GetString("ECDatBit", resourceCulture);
            }
        }
        
        public static string ECDatBottom {
            get {
                return ResourceManager.GetString("ECDatBottom", resourceCulture);
            }
        }
        
        public static string ECDatShoe {
            get {
                return ResourceManager.GetString("ECDatShoe", resourceCulture);
            }
        }
        
        public static string ECDMargin {
            get {
                return ResourceManager.GetString("ECDMargin", resourceCulture);
            }
        }
        
        public static string ECDOptimization {
            get {
                return ResourceManager.GetString("ECDOptimization", resourceCulture);
            }
        }
        
        public static string ECDOptimizationDesc {
            get {
                return ResourceManager.GetString("ECDOptimizationDesc", resourceCulture);
            }
        }
        
        public static string ECDOutOfOperationWindow {
            get {
                return ResourceManager.GetString("ECDOutOfOperationWindow", resourceCulture);
            }
        }
        
        public static string ECDSafetyMargin {
            get {
                return ResourceManager.GetString("ECDSafetyMargin", resourceCulture);
            }
        }
        
        public static string EngineeringCalculations {
            get {
                return ResourceManager.GetString("EngineeringCalculations", resourceCulture);
            }
        }
        
        public static string EqCirculationDensity {
            get {
                return ResourceManager.GetString("EqCirculationDensity", resourceCulture);
            }
        }
        
        public static string EqDensity {
            get {
                return ResourceManager.GetString("EqDensity", resourceCulture);
            }
        }
        
        public static string EqStaticDensity {
            get {
                return ResourceManager.GetString("EqStaticDensity", resourceCulture);
            }
        }
        
        public static string ErrorIn_F2 {
            get {
                return ResourceManager.GetString("ErrorIn_F2", resourceCulture);
            }
        }
        
        public static string ErrorInBottomholeEquipment_F2 {
            get {
                return ResourceManager.GetString("ErrorInBottomholeEquipment_F2", resourceCulture);
            }
        }
        
        public static string ErrorsIn_F2 {
            get {
                return ResourceManager.GetString("ErrorsIn_F2", resourceCulture);
            }
        }
        
        public static string ESD {
            get {
                return ResourceManager.GetString("ESD", resourceCulture);
            }
        }
        
        public static string EstimatedCirculationVolume {
            get {
                return ResourceManager.GetString("EstimatedCirculationVolume", resourceCulture);
            }
        }
        
        public static string EstimatedData {
            get {
                return ResourceManager.GetString("EstimatedData", resourceCulture);
            }
        }
        
        public static string EstimatedDuration {
            get {
                return ResourceManager.GetString("EstimatedDuration", resourceCulture);
            }
        }
        
        public static string EstimatedProgress {
            get {
                return ResourceManager.GetString("EstimatedProgress", resourceCulture);
            }
        }
        
        public static string EstimatedTotalDepth {
            get {
                return ResourceManager.GetString("EstimatedTotalDepth", resourceCulture);
            }
        }
        
        public static string Everywhere {
            get {
                return ResourceManager.GetString("Everywhere", resourceCulture);
            }
        }
        
        public static string ExcessDiameter {
            get {
                return ResourceManager.GetString("ExcessDiameter", resourceCulture);
            }
        }
        
        public static string ExcessDiameterDesc {
            get {
                return ResourceManager.GetString("ExcessDiameterDesc", resourceCulture);
            }
        }
        
        public static string ExcessVolume {
            get {
                return ResourceManager.GetString("ExcessVolume", resourceCulture);
            }
        }
        
        public static string ExcessVolumeDesc {
            get {
                return ResourceManager.GetString("ExcessVolumeDesc", resourceCulture);
            }
        }
        
        public static string ExpansionFactors {
            get {
                return ResourceManager.GetString("ExpansionFactors", resourceCulture);
            }
        }
        
        public static string ExtraMudDensitySUS {
            get {
                return ResourceManager.GetString("ExtraMudDensitySUS", resourceCulture);
            }
        }
        
        public static string ExtraMudDensitySUSDesc {
            get {
                return ResourceManager.GetString("ExtraMudDensitySUSDesc", resourceCulture);
            }
        }
        
        public static string FactorA {
            get {
                return ResourceManager.GetString("FactorA", resourceCulture);
            }
        }
        
        public static string FactorB {
            get {
                return ResourceManager.GetString("FactorB", resourceCulture);
            }
        }
        
        public static string FactorC {
            get {
                return ResourceManager.GetString("FactorC", resourceCulture);
            }
        }
        
        public static string FactorD {
            get {
                return ResourceManager.GetString("FactorD", resourceCulture);
            }
        }
        
        public static string FactorE {
            get {
                return ResourceManager.GetString("FactorE", resourceCulture);
            }
        }
        
        public static string FactorF {
            get {
                return ResourceManager.GetString("FactorF", resourceCulture);
            }
        }
        
        public static string FactorG {
            get {
                return ResourceManager.GetString("FactorG", resourceCulture);
            }
        }
        
        public static string FactorH {
            get {
                return ResourceManager.GetString("FactorH", resourceCulture);
            }
        }
        
        public static string FactorI {
            get {
                return ResourceManager.GetString("FactorI", resourceCulture);
            }
        }
        
        public static string FailedCalculationsForMode {
            get {
                return ResourceManager.GetString("FailedCalculationsForMode", resourceCulture);
            }
        }
        
        public static string FannReadingAt_F4 {
            get {
                return ResourceManager.GetString("FannReadingAt_F4", resourceCulture);
            }
        }
        
        public static string FannReadings {
            get {
                return ResourceManager.GetString("FannReadings", resourceCulture);
            }
        }
        
        public static string FilterSub {
            get {
                return ResourceManager.GetString("FilterSub", resourceCulture);
            }
        }
        
        public static string FinalBitPosition {
            get {
                return ResourceManager.GetString("FinalBitPosition", resourceCulture);
            }
        }
        
        public static string FinalHoleDepth {
            get {
                return ResourceManager.GetString("FinalHoleDepth", resourceCulture);
            }
        }
        
        public static string FindMaxROPWithMinFlowRate {
            get {
                return ResourceManager.GetString("FindMaxROPWithMinFlowRate", resourceCulture);
            }
        }
        
        public static string FindOptimal {
            get {
                return ResourceManager.GetString("FindOptimal", resourceCulture);
            }
        }
        
        public static string FirstSection {
            get {
                return ResourceManager.GetString("FirstSection", resourceCulture);
            }
        }
        
        public static string FirstSectionName {
            get {
                return ResourceManager.GetString("FirstSectionName", resourceCulture);
            }
        }
        
        public static string FirstSectionPipe {
            get {
                return ResourceManager.GetString("FirstSectionPipe", resourceCulture);
            }
        }
        
        public static string Fixed {
            get {
                return ResourceManager.GetString("Fixed", resourceCulture);
            }
        }
        
        public static string FixedNozzles {
            get {
                return ResourceManager.GetString("FixedNozzles", resourceCulture);
            }
        }
        
        public static string FloatSub {
            get {
                return ResourceManager.GetString("FloatSub", resourceCulture);
            }
        }
        
        public static string FlowArea {
            get {
                return ResourceManager.GetString("FlowArea", resourceCulture);
            }
        }
        
        public static string FlowRate {
            get {
                return ResourceManager.GetString("FlowRate", resourceCulture);
            }
        }
        
        public static string FlowRate_NLT {
            get {
                return ResourceManager.GetString("FlowRate_NLT", resourceCulture);
            }
        }
        
        public static string FlowRateAndNozzlesSelection {
            get {
                return ResourceManager.GetString("FlowRateAndNozzlesSelection", resourceCulture);
            }
        }
        
        public static string FlowRateCirculationTime_F3 {
            get {
                return ResourceManager.GetString("FlowRateCirculationTime_F3", resourceCulture);
            }
        }
        
        public static string FlowRateExceedMaximumAllowable {
            get {
                return ResourceManager.GetString("FlowRateExceedMaximumAllowable", resourceCulture);
            }
        }
        
        public static string FlowRateProfile {
            get {
                return ResourceManager.GetString("FlowRateProfile", resourceCulture);
            }
        }
        
        public static string FlowRateRange {
            get {
                return ResourceManager.GetString("FlowRateRange", resourceCulture);
            }
        }
        
        public static string FlowRateShouldBeGreaterThanZero {
            get {
                return ResourceManager.GetString("FlowRateShouldBeGreaterThanZero", resourceCulture);
            }
        }
        
        public static string FlowRateWasMissingWithReason_F2 {
            get {
                return ResourceManager.GetString("FlowRateWasMissingWithReason_F2", resourceCulture);
            }
        }
        
        public static string FlowType {
            get {
                return ResourceManager.GetString("FlowType", resourceCulture);
            }
        }
        
        public static string Fluid {
            get {
                return ResourceManager.GetString("Fluid", resourceCulture);
            }
        }
        
        public static string FluidBehaviorIndex {
            get {
                return ResourceManager.GetString("FluidBehaviorIndex", resourceCulture);
            }
        }
        
        public static string FluidGroup {
            get {
                return ResourceManager.GetString("FluidGroup", resourceCulture);
            }
        }
        
        public static string FluidGroups {
            get {
                return ResourceManager.GetString("FluidGroups", resourceCulture);
            }
        }
        
        public static string FluidInHole {
            get {
                return ResourceManager.GetString("FluidInHole", resourceCulture);
            }
        }
        
        public static string FluidInHoleRequired {
            get {
                return ResourceManager.GetString("FluidInHoleRequired", resourceCulture);
            }
        }
        
        public static string FluidNotSupportPVTCalculations_F1 {
            get {
                return ResourceManager.GetString("FluidNotSupportPVTCalculations_F1", resourceCulture);
            }
        }
        
        public static string FluidOfUnknownType {
            get {
                return ResourceManager.GetString("FluidOfUnknownType", resourceCulture);
            }
        }
        
        public static string Fluids {
            get {
                return ResourceManager.GetString("Fluids", resourceCulture);
            }
        }
        
        public static string FluidsInHole {
            get {
                return ResourceManager.GetString("FluidsInHole", resourceCulture);
            }
        }
        
        public static string FluidsToBePumped {
            get {
                return ResourceManager.GetString("FluidsToBePumped", resourceCulture);
            }
        }
        
        public static string FluidsToBePumpedDesc {
            get {
                return ResourceManager.GetString("FluidsToBePumpedDesc", resourceCulture);
            }
        }
        
        public static string FluidType {
            get {
                return ResourceManager.GetString("FluidType", resourceCulture);
            }
        }
        
        public static string FluidTypeIsRequired {
            get {
                return ResourceManager.GetString("FluidTypeIsRequired", resourceCulture);
            }
        }
        
        public static string FluidTypeRequired {
            get {
                return ResourceManager.GetString("FluidTypeRequired", resourceCulture);
            }
        }
        
        public static string FormationBottom {
            get {
                return ResourceManager.GetString("FormationBottom", resourceCulture);
            }
        }
        
        public static string FormationBottomTVD {
            get {
                return ResourceManager.GetString("FormationBottomTVD", resourceCulture);
            }
        }
        
        public static string FormationTop {
            get {
                return ResourceManager.GetString("FormationTop", resourceCulture);
            }
        }
        
        public static string FormationTopTVD {
            get {
                return ResourceManager.GetString("FormationTopTVD", resourceCulture);
            }
        }
        
        public static string FormatOfRheologyDataSetIsWrong {
            get {
                return ResourceManager.GetString("FormatOfRheologyDataSetIsWrong", resourceCulture);
            }
        }
        
        public static string ForUnidentifiedReason {
            get {
                return ResourceManager.GetString("ForUnidentifiedReason", resourceCulture);
            }
        }
        
        public static string FractureEqDensity {
            get {
                return ResourceManager.GetString("FractureEqDensity", resourceCulture);
            }
        }
        
        public static string FractureGradient {
            get {
                return ResourceManager.GetString("FractureGradient", resourceCulture);
            }
        }
        
        public static string FracturePressure {
            get {
                return ResourceManager.GetString("FracturePressure", resourceCulture);
            }
        }
        
        public static string FracturePressureProfile {
            get {
                return ResourceManager.GetString("FracturePressureProfile", resourceCulture);
            }
        }
        
        public static string From {
            get {
                return ResourceManager.GetString("From", resourceCulture);
            }
        }
        
        public static string FromConn {
            get {
                return ResourceManager.GetString("FromConn", resourceCulture);
            }
        }
        
        public static string FromDepth {
            get {
                return ResourceManager.GetString("FromDepth", resourceCulture);
            }
        }
        
        public static string FromDepthToDepth_F4 {
            get {
                return ResourceManager.GetString("FromDepthToDepth_F4", resourceCulture);
            }
        }
        
        public static string FullLoad {
            get {
                return ResourceManager.GetString("FullLoad", resourceCulture);
            }
        }
        
        public static string FullName {
            get {
                return ResourceManager.GetString("FullName", resourceCulture);
            }
        }
        
        public static string FullWellPath {
            get {
                return ResourceManager.GetString("FullWellPath", resourceCulture);
            }
        }
        
        public static string FullWellPathDesc {
            get {
                return ResourceManager.GetString("FullWellPathDesc", resourceCulture);
            }
        }
        
        public static string Function {
            get {
                return ResourceManager.GetString("Function", resourceCulture);
            }
        }
        
        public static string FunctionBuildError {
            get {
                return ResourceManager.GetString("FunctionBuildError", resourceCulture);
            }
        }
        
        public static string GainPerInterval {
            get {
                return ResourceManager.GetString("GainPerInterval", resourceCulture);
            }
        }
        
        public static string GeothermalGradientVsDepth {
            get {
                return ResourceManager.GetString("GeothermalGradientVsDepth", resourceCulture);
            }
        }
        
        public static string GeothermalT {
            get {
                return ResourceManager.GetString("GeothermalT", resourceCulture);
            }
        }
        
        public static string GeothermalTemperature {
            get {
                return ResourceManager.GetString("GeothermalTemperature", resourceCulture);
            }
        }
        
        public static string Gradient {
            get {
                return ResourceManager.GetString("Gradient", resourceCulture);
            }
        }
        
        public static string HeatTransferCalculation_TS_F1 {
            get {
                return ResourceManager.GetString("HeatTransferCalculation_TS_F1", resourceCulture);
            }
        }
        
        public static string Height {
            get {
                return ResourceManager.GetString("Height", resourceCulture);
            }
        }
        
        public static string HoleAngle {
            get {
                return ResourceManager.GetString("HoleAngle", resourceCulture);
            }
        }
        
        public static string HoleCleaning {
            get {
                return ResourceManager.GetString("HoleCleaning", resourceCulture);
            }
        }
        
        public static string HoleDepth {
            get {
                return ResourceManager.GetString("HoleDepth", resourceCulture);
            }
        }
        
        public static string HoleDeviation {
            get {
                return ResourceManager.GetString("HoleDeviation", resourceCulture);
            }
        }
        
        public static string HoleDiameter {
            get {
                return ResourceManager.GetString("HoleDiameter", resourceCulture);
            }
        }
        
        public static string HoleMD {
            get {
                return ResourceManager.GetString("HoleMD", resourceCulture);
            }
        }
        
        public static string HoleSections {
            get {
                return ResourceManager.GetString("HoleSections", resourceCulture);
            }
        }
        
        public static string HoleSize {
            get {
                return ResourceManager.GetString("HoleSize", resourceCulture);
            }
        }
        
        public static string HoleSizeIsRequired {
            get {
                return ResourceManager.GetString("HoleSizeIsRequired", resourceCulture);
            }
        }
        
        public static string HoleSizes {
            get {
                return ResourceManager.GetString("HoleSizes", resourceCulture);
            }
        }
        
        public static string HoleTVD {
            get {
                return ResourceManager.GetString("HoleTVD", resourceCulture);
            }
        }
        
        public static string HoleVolume {
            get {
                return ResourceManager.GetString("HoleVolume", resourceCulture);
            }
        }
        
        public static string HoleVolumeWithPipes {
            get {
                return ResourceManager.GetString("HoleVolumeWithPipes", resourceCulture);
            }
        }
        
        public static string HorizontalDisplacement {
            get {
                return ResourceManager.GetString("HorizontalDisplacement", resourceCulture);
            }
        }
        
        public static string Hose {
            get {
                return ResourceManager.GetString("Hose", resourceCulture);
            }
        }
        
        public static string HoseID {
            get {
                return ResourceManager.GetString("HoseID", resourceCulture);
            }
        }
        
        public static string HoseLength {
            get {
                return ResourceManager.GetString("HoseLength", resourceCulture);
            }
        }
        
        public static string HP {
            get {
                return ResourceManager.GetString("HP", resourceCulture);
            }
        }
        
        public static string HTHPTest {
            get {
                return ResourceManager.GetString("HTHPTest", resourceCulture);
            }
        }
        
        public static string HTHPTests {
            get {
                return ResourceManager.GetString("HTHPTests", resourceCulture);
            }
        }
        
        public static string HydraulicCalculationsForCirculation {
            get {
                return ResourceManager.GetString("HydraulicCalculationsForCirculation", resourceCulture);
            }
        }
        
        public static string HydraulicCalculationsForCirculationDesc {
            get {
                return ResourceManager.GetString("HydraulicCalculationsForCirculationDesc", resourceCulture);
            }
        }
        
        public static string HydraulicCalculationsForDisplacement {
            get {
                return ResourceManager.GetString("HydraulicCalculationsForDisplacement", resourceCulture);
            }
        }
        
        public static string HydraulicCalculationsForDisplacementDesc {
            get {
                return ResourceManager.GetString("HydraulicCalculationsForDisplacementDesc", resourceCulture);
            }
        }
        
        public static string HydraulicCalculationsForDrilling {
            get {
                return ResourceManager.GetString("HydraulicCalculationsForDrilling", resourceCulture);
            }
        }
        
        public static string HydraulicCalculationsForDrillingDesc {
            get {
                return ResourceManager.GetString("HydraulicCalculationsForDrillingDesc", resourceCulture);
            }
        }
        
        public static string HydraulicCalculationsForTripping {
            get {
                return ResourceManager.GetString("HydraulicCalculationsForTripping", resourceCulture);
            }
        }
        
        public static string HydraulicCalculationsForTrippingDesc {
            get {
                return ResourceManager.GetString("HydraulicCalculationsForTrippingDesc", resourceCulture);
            }
        }
        
        public static string HydraulicDiameter {
            get {
                return ResourceManager.GetString("HydraulicDiameter", resourceCulture);
            }
        }
        
        public static string HydraulicPower {
            get {
                return ResourceManager.GetString("HydraulicPower", resourceCulture);
            }
        }
        
        public static string HydraulicPowerOnBit {
            get {
                return ResourceManager.GetString("HydraulicPowerOnBit", resourceCulture);
            }
        }
        
        public static string HydraulicPowerPerArea {
            get {
                return ResourceManager.GetString("HydraulicPowerPerArea", resourceCulture);
            }
        }
        
        public static string Hydraulics {
            get {
                return ResourceManager.GetString("Hydraulics", resourceCulture);
            }
        }
        
        public static string HydraulicsSummary {
            get {
                return ResourceManager.GetString("HydraulicsSummary", resourceCulture);
            }
        }
        
        public static string HydraulicsSummaryDesc {
            get {
                return ResourceManager.GetString("HydraulicsSummaryDesc", resourceCulture);
            }
        }
        
        public static string ID {
            get {
                return ResourceManager.GetString("ID", resourceCulture);
            }
        }
        
        public static string InitialBitPosition {
            get {
                return ResourceManager.GetString("InitialBitPosition", resourceCulture);
            }
        }
        
        public static string InitialBitPositionShouldBeLTOEInitialHoleDepth {
            get {
                return ResourceManager.GetString("InitialBitPositionShouldBeLTOEInitialHoleDepth", resourceCulture);
            }
        }
        
        public static string InitialDepth {
            get {
                return ResourceManager.GetString("InitialDepth", resourceCulture);
            }
        }
        
        public static string InitialHoleDepth {
            get {
                return ResourceManager.GetString("InitialHoleDepth", resourceCulture);
            }
        }
        
        public static string InitialInletTemperature {
            get {
                return ResourceManager.GetString("InitialInletTemperature", resourceCulture);
            }
        }
        
        public static string InitialOperationsDepth {
            get {
                return ResourceManager.GetString("InitialOperationsDepth", resourceCulture);
            }
        }
        
        public static string InletTemperature {
            get {
                return ResourceManager.GetString("InletTemperature", resourceCulture);
            }
        }
        
        public static string InletTemperatureDesc {
            get {
                return ResourceManager.GetString("InletTemperatureDesc", resourceCulture);
            }
        }
        
        public static string InOperationCriticalErrorsFound_F2 {
            get {
                return ResourceManager.GetString("InOperationCriticalErrorsFound_F2", resourceCulture);
            }
        }
        
        public static string InOutTempDifference {
            get {
                return ResourceManager.GetString("InOutTempDifference", resourceCulture);
            }
        }
        
        public static string InputMatrix {
            get {
                return ResourceManager.GetString("InputMatrix", resourceCulture);
            }
        }
        
        public static string inside_annulus {
            get {
                return ResourceManager.GetString("inside_annulus", resourceCulture);
            }
        }
        
        public static string inside_pipe {
            get {
                return ResourceManager.GetString("inside_pipe", resourceCulture);
            }
        }
        
        public static string InsideAnnulus {
            get {
                return ResourceManager.GetString("InsideAnnulus", resourceCulture);
            }
        }
        
        public static string InsidePipe {
            get {
                return ResourceManager.GetString("InsidePipe", resourceCulture);
            }
        }
        
        public static string InsteadWillBeUsed_F2 {
            get {
                return ResourceManager.GetString("InsteadWillBeUsed_F2", resourceCulture);
            }
        }
        
        public static string IntermediateCasing {
            get {
                return ResourceManager.GetString("IntermediateCasing", resourceCulture);
            }
        }
        
        public static string InternalErrorInRheologyPrediction {
            get {
                return ResourceManager.GetString("InternalErrorInRheologyPrediction", resourceCulture);
            }
        }
        
        public static string Interval {
            get {
                return ResourceManager.GetString("Interval", resourceCulture);
            }
        }
        
        public static string IntervalDrillingMap {
            get {
                return ResourceManager.GetString("IntervalDrillingMap", resourceCulture);
            }
        }
        
        public static string IntervalDrillingMapDesc {
            get {
                return ResourceManager.GetString("IntervalDrillingMapDesc", resourceCulture);
            }
        }
        
        public static string IntervalRequired {
            get {
                return ResourceManager.GetString("IntervalRequired", resourceCulture);
            }
        }
        
        public static string IntervalTVD {
            get {
                return ResourceManager.GetString("IntervalTVD", resourceCulture);
            }
        }
        
        public static string InvalidOptimizationMode {
            get {
                return ResourceManager.GetString("InvalidOptimizationMode", resourceCulture);
            }
        }
        
        public static string InvestigatedInterval {
            get {
                return ResourceManager.GetString("InvestigatedInterval", resourceCulture);
            }
        }
        
        public static string IterationStep {
            get {
                return ResourceManager.GetString("IterationStep", resourceCulture);
            }
        }
        
        public static string Jar {
            get {
                return ResourceManager.GetString("Jar", resourceCulture);
            }
        }
        
        public static string JetImpactForce {
            get {
                return ResourceManager.GetString("JetImpactForce", resourceCulture);
            }
        }
        
        public static string JetsVelocity {
            get {
                return ResourceManager.GetString("JetsVelocity", resourceCulture);
            }
        }
        
        public static string JIF {
            get {
                return ResourceManager.GetString("JIF", resourceCulture);
            }
        }
        
        public static string K {
            get {
                return ResourceManager.GetString("K", resourceCulture);
            }
        }
        
        public static string Kelly {
            get {
                return ResourceManager.GetString("Kelly", resourceCulture);
            }
        }
        
        public static string KellyID {
            get {
                return ResourceManager.GetString("KellyID", resourceCulture);
            }
        }
        
        public static string KellyLength {
            get {
                return ResourceManager.GetString("KellyLength", resourceCulture);
            }
        }
        
        public static string Kind {
            get {
                return ResourceManager.GetString("Kind", resourceCulture);
            }
        }
        
        public static string KindOfCasing {
            get {
                return ResourceManager.GetString("KindOfCasing", resourceCulture);
            }
        }
        
        public static string KOP {
            get {
                return ResourceManager.GetString("KOP", resourceCulture);
            }
        }
        
        public static string KOPDepthValidation {
            get {
                return ResourceManager.GetString("KOPDepthValidation", resourceCulture);
            }
        }
        
        public static string LaminarFlow {
            get {
                return ResourceManager.GetString("LaminarFlow", resourceCulture);
            }
        }
        
        public static string LatePMStart {
            get {
                return ResourceManager.GetString("LatePMStart", resourceCulture);
            }
        }
        
        public static string Length {
            get {
                return ResourceManager.GetString("Length", resourceCulture);
            }
        }
        
        public static string Liner {
            get {
                return ResourceManager.GetString("Liner", resourceCulture);
            }
        }
        
        public static string ListOfAvailableTools {
            get {
                return ResourceManager.GetString("ListOfAvailableTools", resourceCulture);
            }
        }
        
        public static string Lithology {
            get {
                return ResourceManager.GetString("Lithology", resourceCulture);
            }
        }
        
        public static string LithologyDataForEntireDepthRange {
            get {
                return ResourceManager.GetString("LithologyDataForEntireDepthRange", resourceCulture);
            }
        }
        
        public static string LithologyInputMethod {
            get {
                return ResourceManager.GetString("LithologyInputMethod", resourceCulture);
            }
        }
        
        public static string LMW {
            get {
                return ResourceManager.GetString("LMW", resourceCulture);
            }
        }
        
        public static string LocalMudWeight {
            get {
                return ResourceManager.GetString("LocalMudWeight", resourceCulture);
            }
        }
        
        public static string Location {
            get {
                return ResourceManager.GetString("Location", resourceCulture);
            }
        }
        
        public static string Logo {
            get {
                return ResourceManager.GetString("Logo", resourceCulture);
            }
        }
        
        public static string LossOnBit {
            get {
                return ResourceManager.GetString("LossOnBit", resourceCulture);
            }
        }
        
        public static string Lowering {
            get {
                return ResourceManager.GetString("Lowering", resourceCulture);
            }
        }
        
        public static string LowShearYieldPoint {
            get {
                return ResourceManager.GetString("LowShearYieldPoint", resourceCulture);
            }
        }
        
        public static string LSYP {
            get {
                return ResourceManager.GetString("LSYP", resourceCulture);
            }
        }
        
        public static string Manufacturer {
            get {
                return ResourceManager.GetString("Manufacturer", resourceCulture);
            }
        }
        
        public static string Mass {
            get {
                return ResourceManager.GetString("Mass", resourceCulture);
            }
        }
        
        public static string MassPerLength {
            get {
                return ResourceManager.GetString("MassPerLength", resourceCulture);
            }
        }
        
        public static string MassPerLengthDesc {
            get {
                return ResourceManager.GetString("MassPerLengthDesc", resourceCulture);
            }
        }
        
        public static string MassTDSDesc {
            get {
                return ResourceManager.GetString("MassTDSDesc", resourceCulture);
            }
        }
        
        public static string MaxAllowable {
            get {
                return ResourceManager.GetString("MaxAllowable", resourceCulture);
            }
        }
        
        public static string MaxAllowableBedHeight {
            get {
                return ResourceManager.GetString("MaxAllowableBedHeight", resourceCulture);
            }
        }
        
        public static string MaxAllowableBedHeightDesc {
            get {
                return ResourceManager.GetString("MaxAllowableBedHeightDesc", resourceCulture);
            }
        }
        
        public static string MaxAllowableDiffPressure {
            get {
                return ResourceManager.GetString("MaxAllowableDiffPressure", resourceCulture);
            }
        }
        
        public static string MaxAllowedSpeed {
            get {
                return ResourceManager.GetString("MaxAllowedSpeed", resourceCulture);
            }
        }
        
        public static string MaxBedHeight {
            get {
                return ResourceManager.GetString("MaxBedHeight", resourceCulture);
            }
        }
        
        public static string MaxBedHeightDesc {
            get {
                return ResourceManager.GetString("MaxBedHeightDesc", resourceCulture);
            }
        }
        
        public static string MaxCuttingsBedHeight {
            get {
                return ResourceManager.GetString("MaxCuttingsBedHeight", resourceCulture);
            }
        }
        
        public static string MaxCuttingsBedHeightDesc {
            get {
                return ResourceManager.GetString("MaxCuttingsBedHeightDesc", resourceCulture);
            }
        }
        
        public static string MaxCuttingsContent {
            get {
                return ResourceManager.GetString("MaxCuttingsContent", resourceCulture);
            }
        }
        
        public static string MaxCuttingsSuspended {
            get {
                return ResourceManager.GetString("MaxCuttingsSuspended", resourceCulture);
            }
        }
        
        public static string MaxCuttingsSuspendedDesc {
            get {
                return ResourceManager.GetString("MaxCuttingsSuspendedDesc", resourceCulture);
            }
        }
        
        public static string MaxFlowRate {
            get {
                return ResourceManager.GetString("MaxFlowRate", resourceCulture);
            }
        }
        
        public static string MaxFlowRateProfileContainsZero {
            get {
                return ResourceManager.GetString("MaxFlowRateProfileContainsZero", resourceCulture);
            }
        }
        
        public static string MaxFlowRateProfileNotCoveVolToBePumped {
            get {
                return ResourceManager.GetString("MaxFlowRateProfileNotCoveVolToBePumped", resourceCulture);
            }
        }
        
        public static string MaxFlowRatesProfileContainsAtLeastTwoRecords {
            get {
                return ResourceManager.GetString("MaxFlowRatesProfileContainsAtLeastTwoRecords", resourceCulture);
            }
        }
        
        public static string MaxFRCriterion {
            get {
                return ResourceManager.GetString("MaxFRCriterion", resourceCulture);
            }
        }
        
        public static string MaximumAvailableVelocityMustBeSpecified {
            get {
                return ResourceManager.GetString("MaximumAvailableVelocityMustBeSpecified", resourceCulture);
            }
        }
        
        public static string MaximumSpeed {
            get {
                return ResourceManager.GetString("MaximumSpeed", resourceCulture);
            }
        }
        
        public static string MaxMudVel {
            get {
                return ResourceManager.GetString("MaxMudVel", resourceCulture);
            }
        }
        
        public static string MaxNumberModes {
            get {
                return ResourceManager.GetString("MaxNumberModes", resourceCulture);
            }
        }
        
        public static string MaxOD {
            get {
                return ResourceManager.GetString("MaxOD", resourceCulture);
            }
        }
        
        public static string MaxPumpFlowRate {
            get {
                return ResourceManager.GetString("MaxPumpFlowRate", resourceCulture);
            }
        }
        
        public static string MaxRunningSpeedProfileContainsZero {
            get {
                return ResourceManager.GetString("MaxRunningSpeedProfileContainsZero", resourceCulture);
            }
        }
        
        public static string MaxRunningSpeedProfileNotCoverWholeInterval {
            get {
                return ResourceManager.GetString("MaxRunningSpeedProfileNotCoverWholeInterval", resourceCulture);
            }
        }
        
        public static string MaxRunningVelocity {
            get {
                return ResourceManager.GetString("MaxRunningVelocity", resourceCulture);
            }
        }
        
        public static string MaxStandpipePressure {
            get {
                return ResourceManager.GetString("MaxStandpipePressure", resourceCulture);
            }
        }
        
        public static string MaxStandpipePressureMustBeGreaterThanZero {
            get {
                return ResourceManager.GetString("MaxStandpipePressureMustBeGreaterThanZero", resourceCulture);
            }
        }
        
        public static string MaxWeightOnBit {
            get {
                return ResourceManager.GetString("MaxWeightOnBit", resourceCulture);
            }
        }
        
        public static string MaxWeightOnBitDesc {
            get {
                return ResourceManager.GetString("MaxWeightOnBitDesc", resourceCulture);
            }
        }
        
        public static string MD {
            get {
                return ResourceManager.GetString("MD", resourceCulture);
            }
        }
        
        public static string MDLength {
            get {
                return ResourceManager.GetString("MDLength", resourceCulture);
            }
        }
        
        public static string MeasuredDepth {
            get {
                return ResourceManager.GetString("MeasuredDepth", resourceCulture);
            }
        }
        
        public static string Message {
            get {
                return ResourceManager.GetString("Message", resourceCulture);
            }
        }
        
        public static string MinFlowRate {
            get {
                return ResourceManager.GetString("MinFlowRate", resourceCulture);
            }
        }
        
        public static string MinFlowRateDesc {
            get {
                return ResourceManager.GetString("MinFlowRateDesc", resourceCulture);
            }
        }
        
        public static string Minimal {
            get {
                return ResourceManager.GetString("Minimal", resourceCulture);
            }
        }
        
        public static string Miscellaneous {
            get {
                return ResourceManager.GetString("Miscellaneous", resourceCulture);
            }
        }
        
        public static string MissingData_F2 {
            get {
                return ResourceManager.GetString("MissingData_F2", resourceCulture);
            }
        }
        
        public static string MissingOrWrongTJData_F1 {
            get {
                return ResourceManager.GetString("MissingOrWrongTJData_F1", resourceCulture);
            }
        }
        
        public static string Mode {
            get {
                return ResourceManager.GetString("Mode", resourceCulture);
            }
        }
        
        public static string ModeError {
            get {
                return ResourceManager.GetString("ModeError", resourceCulture);
            }
        }
        
        public static string ModeFlowRate {
            get {
                return ResourceManager.GetString("ModeFlowRate", resourceCulture);
            }
        }
        
        public static string Model {
            get {
                return ResourceManager.GetString("Model", resourceCulture);
            }
        }
        
        public static string ModeROPFlowRate_F5 {
            get {
                return ResourceManager.GetString("ModeROPFlowRate_F5", resourceCulture);
            }
        }
        
        public static string Modes {
            get {
                return ResourceManager.GetString("Modes", resourceCulture);
            }
        }
        
        public static string ModificationDate {
            get {
                return ResourceManager.GetString("ModificationDate", resourceCulture);
            }
        }
        
        public static string MudCompression {
            get {
                return ResourceManager.GetString("MudCompression", resourceCulture);
            }
        }
        
        public static string MudDensities {
            get {
                return ResourceManager.GetString("MudDensities", resourceCulture);
            }
        }
        
        public static string MudInHole {
            get {
                return ResourceManager.GetString("MudInHole", resourceCulture);
            }
        }
        
        public static string MudInside {
            get {
                return ResourceManager.GetString("MudInside", resourceCulture);
            }
        }
        
        public static string MudMotor {
            get {
                return ResourceManager.GetString("MudMotor", resourceCulture);
            }
        }
        
        public static string MudMotorPerformance {
            get {
                return ResourceManager.GetString("MudMotorPerformance", resourceCulture);
            }
        }
        
        public static string MudMotorPerformanceDesc {
            get {
                return ResourceManager.GetString("MudMotorPerformanceDesc", resourceCulture);
            }
        }
        
        public static string MudMotorPerformanceDesc_F5 {
            get {
                return ResourceManager.GetString("MudMotorPerformanceDesc_F5", resourceCulture);
            }
        }
        
        public static string MudPortion {
            get {
                return ResourceManager.GetString("MudPortion", resourceCulture);
            }
        }
        
        public static string MudProperties {
            get {
                return ResourceManager.GetString("MudProperties", resourceCulture);
            }
        }
        
        public static string MudShort {
            get {
                return ResourceManager.GetString("MudShort", resourceCulture);
            }
        }
        
        public static string MudType {
            get {
                return ResourceManager.GetString("MudType", resourceCulture);
            }
        }
        
        public static string MudVelocity {
            get {
                return ResourceManager.GetString("MudVelocity", resourceCulture);
            }
        }
        
        public static string MudWeight {
            get {
                return ResourceManager.GetString("MudWeight", resourceCulture);
            }
        }
        
        public static string MWD {
            get {
                return ResourceManager.GetString("MWD", resourceCulture);
            }
        }
        
        public static string N {
            get {
                return ResourceManager.GetString("N", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string NameIsRequired {
            get {
                return ResourceManager.GetString("NameIsRequired", resourceCulture);
            }
        }
        
        public static string NewMud {
            get {
                return ResourceManager.GetString("NewMud", resourceCulture);
            }
        }
        
        public static string NMDC {
            get {
                return ResourceManager.GetString("NMDC", resourceCulture);
            }
        }
        
        public static string NoCasing {
            get {
                return ResourceManager.GetString("NoCasing", resourceCulture);
            }
        }
        
        public static string NoDataAboutWashout {
            get {
                return ResourceManager.GetString("NoDataAboutWashout", resourceCulture);
            }
        }
        
        public static string NoDataOnDrillString {
            get {
                return ResourceManager.GetString("NoDataOnDrillString", resourceCulture);
            }
        }
        
        public static string NoDataOnGeothermalGradient {
            get {
                return ResourceManager.GetString("NoDataOnGeothermalGradient", resourceCulture);
            }
        }
        
        public static string NoDataOnMudInHole {
            get {
                return ResourceManager.GetString("NoDataOnMudInHole", resourceCulture);
            }
        }
        
        public static string NoDataOnSpHeatCapacity_F1 {
            get {
                return ResourceManager.GetString("NoDataOnSpHeatCapacity_F1", resourceCulture);
            }
        }
        
        public static string NoDataToAnalyze {
            get {
                return ResourceManager.GetString("NoDataToAnalyze", resourceCulture);
            }
        }
        
        public static string NoLoadPL {
            get {
                return ResourceManager.GetString("NoLoadPL", resourceCulture);
            }
        }
        
        public static string Noname {
            get {
                return ResourceManager.GetString("Noname", resourceCulture);
            }
        }
        
        public static string Not {
            get {
                return ResourceManager.GetString("Not", resourceCulture);
            }
        }
        
        public static string NotDataAboutWashoutForWholeInterval_F2 {
            get {
                return ResourceManager.GetString("NotDataAboutWashoutForWholeInterval_F2", resourceCulture);
            }
        }
        
        public static string NotMeetSpecifiedCriteria {
            get {
                return ResourceManager.GetString("NotMeetSpecifiedCriteria", resourceCulture);
            }
        }
        
        public static string NotSetValuesForParameter_f1 {
            get {
                return ResourceManager.GetString("NotSetValuesForParameter_f1", resourceCulture);
            }
        }
        
        public static string Nozzles {
            get {
                return ResourceManager.GetString("Nozzles", resourceCulture);
            }
        }
        
        public static string NumberOfModesMustBeBetween1And5 {
            get {
                return ResourceManager.GetString("NumberOfModesMustBeBetween1And5", resourceCulture);
            }
        }
        
        public static string NumberOfPhases {
            get {
                return ResourceManager.GetString("NumberOfPhases", resourceCulture);
            }
        }
        
        public static string NumberOfSegmentsMustBeBetween1and5 {
            get {
                return ResourceManager.GetString("NumberOfSegmentsMustBeBetween1and5", resourceCulture);
            }
        }
        
        public static string OD {
            get {
                return ResourceManager.GetString("OD", resourceCulture);
            }
        }
        
        public static string ODGreaterThanID {
            get {
                return ResourceManager.GetString("ODGreaterThanID", resourceCulture);
            }
        }
        
        public static string Offshore {
            get {
                return ResourceManager.GetString("Offshore", resourceCulture);
            }
        }
        
        public static string OilBase {
            get {
                return ResourceManager.GetString("OilBase", resourceCulture);
            }
        }
        
        public static string OilBaseIsNotSpecified {
            get {
                return ResourceManager.GetString("OilBaseIsNotSpecified", resourceCulture);
            }
        }
        
        public static string OilContent {
            get {
                return ResourceManager.GetString("OilContent", resourceCulture);
            }
        }
        
        public static string OilField {
            get {
                return ResourceManager.GetString("OilField", resourceCulture);
            }
        }
        
        public static string OilFields {
            get {
                return ResourceManager.GetString("OilFields", resourceCulture);
            }
        }
        
        public static string Onshore {
            get {
                return ResourceManager.GetString("Onshore", resourceCulture);
            }
        }
        
        public static string OpenEnd {
            get {
                return ResourceManager.GetString("OpenEnd", resourceCulture);
            }
        }
        
        public static string OpenHole {
            get {
                return ResourceManager.GetString("OpenHole", resourceCulture);
            }
        }
        
        public static string OperatingFlowRateRange {
            get {
                return ResourceManager.GetString("OperatingFlowRateRange", resourceCulture);
            }
        }
        
        public static string OperatingFlowRateRangeDesc {
            get {
                return ResourceManager.GetString("OperatingFlowRateRangeDesc", resourceCulture);
            }
        }
        
        public static string OperatingWindow {
            get {
                return ResourceManager.GetString("OperatingWindow", resourceCulture);
            }
        }
        
        public static string Operation {
            get {
                return ResourceManager.GetString("Operation", resourceCulture);
            }
        }
        
        public static string OperationDuration {
            get {
                return ResourceManager.GetString("OperationDuration", resourceCulture);
            }
        }
        
        public static string OperationDurationDesc {
            get {
                return ResourceManager.GetString("OperationDurationDesc", resourceCulture);
            }
        }
        
        public static string OperationMode {
            get {
                return ResourceManager.GetString("OperationMode", resourceCulture);
            }
        }
        
        public static string OperationPlan {
            get {
                return ResourceManager.GetString("OperationPlan", resourceCulture);
            }
        }
        
        public static string OperationProgress {
            get {
                return ResourceManager.GetString("OperationProgress", resourceCulture);
            }
        }
        
        public static string OperationWindowIsCollapsed_F1 {
            get {
                return ResourceManager.GetString("OperationWindowIsCollapsed_F1", resourceCulture);
            }
        }
        
        public static string Operator {
            get {
                return ResourceManager.GetString("Operator", resourceCulture);
            }
        }
        
        public static string OptimalFlowRateNotFound {
            get {
                return ResourceManager.GetString("OptimalFlowRateNotFound", resourceCulture);
            }
        }
        
        public static string Optimization {
            get {
                return ResourceManager.GetString("Optimization", resourceCulture);
            }
        }
        
        public static string OptimizationOfPumpingModes {
            get {
                return ResourceManager.GetString("OptimizationOfPumpingModes", resourceCulture);
            }
        }
        
        public static string OptimizationOperationStages {
            get {
                return ResourceManager.GetString("OptimizationOperationStages", resourceCulture);
            }
        }
        
        public static string OptimizationTrippingModes {
            get {
                return ResourceManager.GetString("OptimizationTrippingModes", resourceCulture);
            }
        }
        
        public static string OriginalHole {
            get {
                return ResourceManager.GetString("OriginalHole", resourceCulture);
            }
        }
        
        public static string OutletTemperature {
            get {
                return ResourceManager.GetString("OutletTemperature", resourceCulture);
            }
        }
        
        public static string OverbalancePressure {
            get {
                return ResourceManager.GetString("OverbalancePressure", resourceCulture);
            }
        }
        
        public static string OWatBottom {
            get {
                return ResourceManager.GetString("OWatBottom", resourceCulture);
            }
        }
        
        public static string OWatShoe {
            get {
                return ResourceManager.GetString("OWatShoe", resourceCulture);
            }
        }
        
        public static string OWMax {
            get {
                return ResourceManager.GetString("OWMax", resourceCulture);
            }
        }
        
        public static string OWMin {
            get {
                return ResourceManager.GetString("OWMin", resourceCulture);
            }
        }
        
        public static string PairROP_FlowRateMissingReason_F3 {
            get {
                return ResourceManager.GetString("PairROP_FlowRateMissingReason_F3", resourceCulture);
            }
        }
        
        public static string PairROPFlowRateWithECDNotFound {
            get {
                return ResourceManager.GetString("PairROPFlowRateWithECDNotFound", resourceCulture);
            }
        }
        
        public static string Parameter {
            get {
                return ResourceManager.GetString("Parameter", resourceCulture);
            }
        }
        
        public static string PhysicalProperties {
            get {
                return ResourceManager.GetString("PhysicalProperties", resourceCulture);
            }
        }
        
        public static string Picture {
            get {
                return ResourceManager.GetString("Picture", resourceCulture);
            }
        }
        
        public static string Pin {
            get {
                return ResourceManager.GetString("Pin", resourceCulture);
            }
        }
        
        public static string Pipe {
            get {
                return ResourceManager.GetString("Pipe", resourceCulture);
            }
        }
        
        public static string PipeDiameterGreaterThanHoleDiameter_F1 {
            get {
                return ResourceManager.GetString("PipeDiameterGreaterThanHoleDiameter_F1", resourceCulture);
            }
        }
        
        public static string PipeGroup {
            get {
                return ResourceManager.GetString("PipeGroup", resourceCulture);
            }
        }
        
        public static string PipeID {
            get {
                return ResourceManager.GetString("PipeID", resourceCulture);
            }
        }
        
        public static string PipeIsRequired {
            get {
                return ResourceManager.GetString("PipeIsRequired", resourceCulture);
            }
        }
        
        public static string PipeIsRequiredToCalculateCapacity {
            get {
                return ResourceManager.GetString("PipeIsRequiredToCalculateCapacity", resourceCulture);
            }
        }
        
        public static string PipeIsRequiredToCalculateDisplacement {
            get {
                return ResourceManager.GetString("PipeIsRequiredToCalculateDisplacement", resourceCulture);
            }
        }
        
        public static string PipeIsRequiredToCalculateVolume {
            get {
                return ResourceManager.GetString("PipeIsRequiredToCalculateVolume", resourceCulture);
            }
        }
        
        public static string PipeOD {
            get {
                return ResourceManager.GetString("PipeOD", resourceCulture);
            }
        }
        
        public static string PipeODLessThanHoleDiameter {
            get {
                return ResourceManager.GetString("PipeODLessThanHoleDiameter", resourceCulture);
            }
        }
        
        public static string Pipes {
            get {
                return ResourceManager.GetString("Pipes", resourceCulture);
            }
        }
        
        public static string PipeSections {
            get {
                return ResourceManager.GetString("PipeSections", resourceCulture);
            }
        }
        
        public static string PipeType {
            get {
                return ResourceManager.GetString("PipeType", resourceCulture);
            }
        }
        
        public static string PipeTypeIsRequired {
            get {
                return ResourceManager.GetString("PipeTypeIsRequired", resourceCulture);
            }
        }
        
        public static string PipeTypes {
            get {
                return ResourceManager.GetString("PipeTypes", resourceCulture);
            }
        }
        
        public static string PisitionPipeInColumnDesc {
            get {
                return ResourceManager.GetString("PisitionPipeInColumnDesc", resourceCulture);
            }
        }
        
        public static string PlasticViscosity {
            get {
                return ResourceManager.GetString("PlasticViscosity", resourceCulture);
            }
        }
        
        public static string PLNoLoadUsed {
            get {
                return ResourceManager.GetString("PLNoLoadUsed", resourceCulture);
            }
        }
        
        public static string PoreAndFractureGradient {
            get {
                return ResourceManager.GetString("PoreAndFractureGradient", resourceCulture);
            }
        }
        
        public static string PoreEqDensity {
            get {
                return ResourceManager.GetString("PoreEqDensity", resourceCulture);
            }
        }
        
        public static string PoreGradient {
            get {
                return ResourceManager.GetString("PoreGradient", resourceCulture);
            }
        }
        
        public static string PorePressure {
            get {
                return ResourceManager.GetString("PorePressure", resourceCulture);
            }
        }
        
        public static string PorePressureProfile {
            get {
                return ResourceManager.GetString("PorePressureProfile", resourceCulture);
            }
        }
        
        public static string Position {
            get {
                return ResourceManager.GetString("Position", resourceCulture);
            }
        }
        
        public static string PresetNozzles {
            get {
                return ResourceManager.GetString("PresetNozzles", resourceCulture);
            }
        }
        
        public static string Pressure {
            get {
                return ResourceManager.GetString("Pressure", resourceCulture);
            }
        }
        
        public static string PressureDropConstant {
            get {
                return ResourceManager.GetString("PressureDropConstant", resourceCulture);
            }
        }
        
        public static string PressureDropConstantDesc {
            get {
                return ResourceManager.GetString("PressureDropConstantDesc", resourceCulture);
            }
        }
        
        public static string PressureDropFullLoad {
            get {
                return ResourceManager.GetString("PressureDropFullLoad", resourceCulture);
            }
        }
        
        public static string PressureGradient {
            get {
                return ResourceManager.GetString("PressureGradient", resourceCulture);
            }
        }
        
        public static string PressureImbalance {
            get {
                return ResourceManager.GetString("PressureImbalance", resourceCulture);
            }
        }
        
        public static string PressureImbalanceDesc {
            get {
                return ResourceManager.GetString("PressureImbalanceDesc", resourceCulture);
            }
        }
        
        public static string PressureLoss {
            get {
                return ResourceManager.GetString("PressureLoss", resourceCulture);
            }
        }
        
        public static string PressureLossDistribution {
            get {
                return ResourceManager.GetString("PressureLossDistribution", resourceCulture);
            }
        }
        
        public static string PressureLosses {
            get {
                return ResourceManager.GetString("PressureLosses", resourceCulture);
            }
        }
        
        public static string PressureLossesDownholeEquipment {
            get {
                return ResourceManager.GetString("PressureLossesDownholeEquipment", resourceCulture);
            }
        }
        
        public static string PressureLossesExceptOfBit {
            get {
                return ResourceManager.GetString("PressureLossesExceptOfBit", resourceCulture);
            }
        }
        
        public static string PressureLossGradient {
            get {
                return ResourceManager.GetString("PressureLossGradient", resourceCulture);
            }
        }
        
        public static string PressureLossOnBit {
            get {
                return ResourceManager.GetString("PressureLossOnBit", resourceCulture);
            }
        }
        
        public static string PressureLossOnBitPartDesc {
            get {
                return ResourceManager.GetString("PressureLossOnBitPartDesc", resourceCulture);
            }
        }
        
        public static string ProblemWithBitPositionCalculations_F1 {
            get {
                return ResourceManager.GetString("ProblemWithBitPositionCalculations_F1", resourceCulture);
            }
        }
        
        public static string ProcessProgress {
            get {
                return ResourceManager.GetString("ProcessProgress", resourceCulture);
            }
        }
        
        public static string ProductionCasing {
            get {
                return ResourceManager.GetString("ProductionCasing", resourceCulture);
            }
        }
        
        public static string Products {
            get {
                return ResourceManager.GetString("Products", resourceCulture);
            }
        }
        
        public static string Profile {
            get {
                return ResourceManager.GetString("Profile", resourceCulture);
            }
        }
        
        public static string ProfileAtFinalDepth {
            get {
                return ResourceManager.GetString("ProfileAtFinalDepth", resourceCulture);
            }
        }
        
        public static string ProgramUseLastKnownTemperature_F1 {
            get {
                return ResourceManager.GetString("ProgramUseLastKnownTemperature_F1", resourceCulture);
            }
        }
        
        public static string Project {
            get {
                return ResourceManager.GetString("Project", resourceCulture);
            }
        }
        
        public static string ProjectData {
            get {
                return ResourceManager.GetString("ProjectData", resourceCulture);
            }
        }
        
        public static string ProjectName {
            get {
                return ResourceManager.GetString("ProjectName", resourceCulture);
            }
        }
        
        public static string ProjectNameIsRequired {
            get {
                return ResourceManager.GetString("ProjectNameIsRequired", resourceCulture);
            }
        }
        
        public static string Projects {
            get {
                return ResourceManager.GetString("Projects", resourceCulture);
            }
        }
        
        public static string Pulling {
            get {
                return ResourceManager.GetString("Pulling", resourceCulture);
            }
        }
        
        public static string PumpAtRate_F4 {
            get {
                return ResourceManager.GetString("PumpAtRate_F4", resourceCulture);
            }
        }
        
        public static string PumpedMuds {
            get {
                return ResourceManager.GetString("PumpedMuds", resourceCulture);
            }
        }
        
        public static string PumpedVolume {
            get {
                return ResourceManager.GetString("PumpedVolume", resourceCulture);
            }
        }
        
        public static string PumpingMode {
            get {
                return ResourceManager.GetString("PumpingMode", resourceCulture);
            }
        }
        
        public static string PumpingModes {
            get {
                return ResourceManager.GetString("PumpingModes", resourceCulture);
            }
        }
        
        public static string PumpOutputPerStroke {
            get {
                return ResourceManager.GetString("PumpOutputPerStroke", resourceCulture);
            }
        }
        
        public static string PumpsOutputPerStrokeGreaterThanZero {
            get {
                return ResourceManager.GetString("PumpsOutputPerStrokeGreaterThanZero", resourceCulture);
            }
        }
        
        public static string PumpsOutputShouldBeGreaterThanZero {
            get {
                return ResourceManager.GetString("PumpsOutputShouldBeGreaterThanZero", resourceCulture);
            }
        }
        
        public static string PV {
            get {
                return ResourceManager.GetString("PV", resourceCulture);
            }
        }
        
        public static string Quantity {
            get {
                return ResourceManager.GetString("Quantity", resourceCulture);
            }
        }
        
        public static string RangeWithStepToString_F3 {
            get {
                return ResourceManager.GetString("RangeWithStepToString_F3", resourceCulture);
            }
        }
        
        public static string Recommendation {
            get {
                return ResourceManager.GetString("Recommendation", resourceCulture);
            }
        }
        
        public static string ReinoldsNumber {
            get {
                return ResourceManager.GetString("ReinoldsNumber", resourceCulture);
            }
        }
        
        public static string ReplacementOfTheMud_F2 {
            get {
                return ResourceManager.GetString("ReplacementOfTheMud_F2", resourceCulture);
            }
        }
        
        public static string ReposeAngle {
            get {
                return ResourceManager.GetString("ReposeAngle", resourceCulture);
            }
        }
        
        public static string RequiredTFA {
            get {
                return ResourceManager.GetString("RequiredTFA", resourceCulture);
            }
        }
        
        public static string Restrictions {
            get {
                return ResourceManager.GetString("Restrictions", resourceCulture);
            }
        }
        
        public static string Results {
            get {
                return ResourceManager.GetString("Results", resourceCulture);
            }
        }
        
        public static string ResultsOfMeasurementsIsEmpty {
            get {
                return ResourceManager.GetString("ResultsOfMeasurementsIsEmpty", resourceCulture);
            }
        }
        
        public static string Rheology {
            get {
                return ResourceManager.GetString("Rheology", resourceCulture);
            }
        }
        
        public static string RheologyHTHPData {
            get {
                return ResourceManager.GetString("RheologyHTHPData", resourceCulture);
            }
        }
        
        public static string RheologyHTHPTests {
            get {
                return ResourceManager.GetString("RheologyHTHPTests", resourceCulture);
            }
        }
        
        public static string RheologyModel {
            get {
                return ResourceManager.GetString("RheologyModel", resourceCulture);
            }
        }
        
        public static string RheologyModelIsRequired {
            get {
                return ResourceManager.GetString("RheologyModelIsRequired", resourceCulture);
            }
        }
        
        public static string RheologyPrediction {
            get {
                return ResourceManager.GetString("RheologyPrediction", resourceCulture);
            }
        }
        
        public static string RheologyPredictionDesc {
            get {
                return ResourceManager.GetString("RheologyPredictionDesc", resourceCulture);
            }
        }
        
        public static string RheologyTestIsNotSelected {
            get {
                return ResourceManager.GetString("RheologyTestIsNotSelected", resourceCulture);
            }
        }
        
        public static string Rig {
            get {
                return ResourceManager.GetString("Rig", resourceCulture);
            }
        }
        
        public static string RigType {
            get {
                return ResourceManager.GetString("RigType", resourceCulture);
            }
        }
        
        public static string RigTypeIsRequired {
            get {
                return ResourceManager.GetString("RigTypeIsRequired", resourceCulture);
            }
        }
        
        public static string RigTypes {
            get {
                return ResourceManager.GetString("RigTypes", resourceCulture);
            }
        }
        
        public static string Riser {
            get {
                return ResourceManager.GetString("Riser", resourceCulture);
            }
        }
        
        public static string RiserConductorDepth {
            get {
                return ResourceManager.GetString("RiserConductorDepth", resourceCulture);
            }
        }
        
        public static string RKBDepth {
            get {
                return ResourceManager.GetString("RKBDepth", resourceCulture);
            }
        }
        
        public static string Rock {
            get {
                return ResourceManager.GetString("Rock", resourceCulture);
            }
        }
        
        public static string Rock_F1 {
            get {
                return ResourceManager.GetString("Rock_F1", resourceCulture);
            }
        }
        
        public static string RockIsRequired {
            get {
                return ResourceManager.GetString("RockIsRequired", resourceCulture);
            }
        }
        
        public static string Rocks {
            get {
                return ResourceManager.GetString("Rocks", resourceCulture);
            }
        }
        
        public static string RollingBedHeight {
            get {
                return ResourceManager.GetString("RollingBedHeight", resourceCulture);
            }
        }
        
        public static string ROP {
            get {
                return ResourceManager.GetString("ROP", resourceCulture);
            }
        }
        
        public static string ROP_FlowRate_F3 {
            get {
                return ResourceManager.GetString("ROP_FlowRate_F3", resourceCulture);
            }
        }
        
        public static string ROPAndFlowRateSelection {
            get {
                return ResourceManager.GetString("ROPAndFlowRateSelection", resourceCulture);
            }
        }
        
        public static string ROPFlowRate_F4 {
            get {
                return ResourceManager.GetString("ROPFlowRate_F4", resourceCulture);
            }
        }
        
        public static string Rotary {
            get {
                return ResourceManager.GetString("Rotary", resourceCulture);
            }
        }
        
        public static string RPM {
            get {
                return ResourceManager.GetString("RPM", resourceCulture);
            }
        }
        
        public static string RPMMudMotor {
            get {
                return ResourceManager.GetString("RPMMudMotor", resourceCulture);
            }
        }
        
        public static string RPMRTDs {
            get {
                return ResourceManager.GetString("RPMRTDs", resourceCulture);
            }
        }
        
        public static string RSCType {
            get {
                return ResourceManager.GetString("RSCType", resourceCulture);
            }
        }
        
        public static string RunningModes {
            get {
                return ResourceManager.GetString("RunningModes", resourceCulture);
            }
        }
        
        public static string RunningModesAreNotSpecified {
            get {
                return ResourceManager.GetString("RunningModesAreNotSpecified", resourceCulture);
            }
        }
        
        public static string RunningModesConflictWithTrippingDepths {
            get {
                return ResourceManager.GetString("RunningModesConflictWithTrippingDepths", resourceCulture);
            }
        }
        
        public static string RunningSpeed {
            get {
                return ResourceManager.GetString("RunningSpeed", resourceCulture);
            }
        }
        
        public static string RunningSpeedShouldBeGreaterThanZero {
            get {
                return ResourceManager.GetString("RunningSpeedShouldBeGreaterThanZero", resourceCulture);
            }
        }
        
        public static string SafetyMargin {
            get {
                return ResourceManager.GetString("SafetyMargin", resourceCulture);
            }
        }
        
        public static string Salt {
            get {
                return ResourceManager.GetString("Salt", resourceCulture);
            }
        }
        
        public static string SaltContent {
            get {
                return ResourceManager.GetString("SaltContent", resourceCulture);
            }
        }
        
        public static string SeaDepth {
            get {
                return ResourceManager.GetString("SeaDepth", resourceCulture);
            }
        }
        
        public static string SeaDepthLThRKBDepth {
            get {
                return ResourceManager.GetString("SeaDepthLThRKBDepth", resourceCulture);
            }
        }
        
        public static string SeaDepthOffshoreRigsGThZero {
            get {
                return ResourceManager.GetString("SeaDepthOffshoreRigsGThZero", resourceCulture);
            }
        }
        
        public static string SeaWater {
            get {
                return ResourceManager.GetString("SeaWater", resourceCulture);
            }
        }
        
        public static string Section {
            get {
                return ResourceManager.GetString("Section", resourceCulture);
            }
        }
        
        public static string SectionType {
            get {
                return ResourceManager.GetString("SectionType", resourceCulture);
            }
        }
        
        public static string SelectedFlowRate {
            get {
                return ResourceManager.GetString("SelectedFlowRate", resourceCulture);
            }
        }
        
        public static string SelectionCriteria {
            get {
                return ResourceManager.GetString("SelectionCriteria", resourceCulture);
            }
        }
        
        public static string SetOfFunctionValuesContainMoreThanOneRecords {
            get {
                return ResourceManager.GetString("SetOfFunctionValuesContainMoreThanOneRecords", resourceCulture);
            }
        }
        
        public static string SetOfHydraulicsDataVsDepthIsEmpty {
            get {
                return ResourceManager.GetString("SetOfHydraulicsDataVsDepthIsEmpty", resourceCulture);
            }
        }
        
        public static string SetSectionLengthGreaterThanZero_f1 {
            get {
                return ResourceManager.GetString("SetSectionLengthGreaterThanZero_f1", resourceCulture);
            }
        }
        
        public static string SettlingVelocity {
            get {
                return ResourceManager.GetString("SettlingVelocity", resourceCulture);
            }
        }
        
        public static string ShearRate {
            get {
                return ResourceManager.GetString("ShearRate", resourceCulture);
            }
        }
        
        public static string Shoe {
            get {
                return ResourceManager.GetString("Shoe", resourceCulture);
            }
        }
        
        public static string ShoeDepth {
            get {
                return ResourceManager.GetString("ShoeDepth", resourceCulture);
            }
        }
        
        public static string ShoeDepthShouldBeLessThanOrEqualHoleDepth {
            get {
                return ResourceManager.GetString("ShoeDepthShouldBeLessThanOrEqualHoleDepth", resourceCulture);
            }
        }
        
        public static string ShoeMD {
            get {
                return ResourceManager.GetString("ShoeMD", resourceCulture);
            }
        }
        
        public static string ShoeTVD {
            get {
                return ResourceManager.GetString("ShoeTVD", resourceCulture);
            }
        }
        
        public static string SideTrack {
            get {
                return ResourceManager.GetString("SideTrack", resourceCulture);
            }
        }
        
        public static string SimulationErrors {
            get {
                return ResourceManager.GetString("SimulationErrors", resourceCulture);
            }
        }
        
        public static string SimulationOfOperationSkipped_F1 {
            get {
                return ResourceManager.GetString("SimulationOfOperationSkipped_F1", resourceCulture);
            }
        }
        
        public static string SimulationResults {
            get {
                return ResourceManager.GetString("SimulationResults", resourceCulture);
            }
        }
        
        public static string SimulationSettings {
            get {
                return ResourceManager.GetString("SimulationSettings", resourceCulture);
            }
        }
        
        public static string Size {
            get {
                return ResourceManager.GetString("Size", resourceCulture);
            }
        }
        
        public static string Sliding {
            get {
                return ResourceManager.GetString("Sliding", resourceCulture);
            }
        }
        
        public static string Solids {
            get {
                return ResourceManager.GetString("Solids", resourceCulture);
            }
        }
        
        public static string SolidsContent {
            get {
                return ResourceManager.GetString("SolidsContent", resourceCulture);
            }
        }
        
        public static string Spacer {
            get {
                return ResourceManager.GetString("Spacer", resourceCulture);
            }
        }
        
        public static string Spacers {
            get {
                return ResourceManager.GetString("Spacers", resourceCulture);
            }
        }
        
        public static string Specification {
            get {
                return ResourceManager.GetString("Specification", resourceCulture);
            }
        }
        
        public static string SpecificGravity {
            get {
                return ResourceManager.GetString("SpecificGravity", resourceCulture);
            }
        }
        
        public static string SpecificHeatCapacity {
            get {
                return ResourceManager.GetString("SpecificHeatCapacity", resourceCulture);
            }
        }
        
        public static string SpGravity {
            get {
                return ResourceManager.GetString("SpGravity", resourceCulture);
            }
        }
        
        public static string Sphericity {
            get {
                return ResourceManager.GetString("Sphericity", resourceCulture);
            }
        }
        
        public static string SPPressureExceedMaximum {
            get {
                return ResourceManager.GetString("SPPressureExceedMaximum", resourceCulture);
            }
        }
        
        public static string Stabilizer {
            get {
                return ResourceManager.GetString("Stabilizer", resourceCulture);
            }
        }
        
        public static string Stage {
            get {
                return ResourceManager.GetString("Stage", resourceCulture);
            }
        }
        
        public static string Stages_F1 {
            get {
                return ResourceManager.GetString("Stages_F1", resourceCulture);
            }
        }
        
        public static string StagesData {
            get {
                return ResourceManager.GetString("StagesData", resourceCulture);
            }
        }
        
        public static string StagesOperation {
            get {
                return ResourceManager.GetString("StagesOperation", resourceCulture);
            }
        }
        
        public static string StandartModelSurfaceEquipment {
            get {
                return ResourceManager.GetString("StandartModelSurfaceEquipment", resourceCulture);
            }
        }
        
        public static string StandLength {
            get {
                return ResourceManager.GetString("StandLength", resourceCulture);
            }
        }
        
        public static string StandLengthOfRigGThZero {
            get {
                return ResourceManager.GetString("StandLengthOfRigGThZero", resourceCulture);
            }
        }
        
        public static string Standpipe {
            get {
                return ResourceManager.GetString("Standpipe", resourceCulture);
            }
        }
        
        public static string StandpipeID {
            get {
                return ResourceManager.GetString("StandpipeID", resourceCulture);
            }
        }
        
        public static string StandpipeLength {
            get {
                return ResourceManager.GetString("StandpipeLength", resourceCulture);
            }
        }
        
        public static string StandpipePressure {
            get {
                return ResourceManager.GetString("StandpipePressure", resourceCulture);
            }
        }
        
        public static string StartOperationWithFlowRate_F2 {
            get {
                return ResourceManager.GetString("StartOperationWithFlowRate_F2", resourceCulture);
            }
        }
        
        public static string Static {
            get {
                return ResourceManager.GetString("Static", resourceCulture);
            }
        }
        
        public static string StaticBedHeight {
            get {
                return ResourceManager.GetString("StaticBedHeight", resourceCulture);
            }
        }
        
        public static string StaticFluidProperties {
            get {
                return ResourceManager.GetString("StaticFluidProperties", resourceCulture);
            }
        }
        
        public static string StaticFluidPropertiesDesc {
            get {
                return ResourceManager.GetString("StaticFluidPropertiesDesc", resourceCulture);
            }
        }
        
        public static string StaticGeothermal {
            get {
                return ResourceManager.GetString("StaticGeothermal", resourceCulture);
            }
        }
        
        public static string StaticGeothermalDesc {
            get {
                return ResourceManager.GetString("StaticGeothermalDesc", resourceCulture);
            }
        }
        
        public static string StaticPressure {
            get {
                return ResourceManager.GetString("StaticPressure", resourceCulture);
            }
        }
        
        public static string StaticPressureDesc {
            get {
                return ResourceManager.GetString("StaticPressureDesc", resourceCulture);
            }
        }
        
        public static string SteelGrade {
            get {
                return ResourceManager.GetString("SteelGrade", resourceCulture);
            }
        }
        
        public static string SteelGrades {
            get {
                return ResourceManager.GetString("SteelGrades", resourceCulture);
            }
        }
        
        public static string Step {
            get {
                return ResourceManager.GetString("Step", resourceCulture);
            }
        }
        
        public static string StepByDepth {
            get {
                return ResourceManager.GetString("StepByDepth", resourceCulture);
            }
        }
        
        public static string StepByDepthCriticallyHigh_F1 {
            get {
                return ResourceManager.GetString("StepByDepthCriticallyHigh_F1", resourceCulture);
            }
        }
        
        public static string StepByDepthCriticallySmall_F1 {
            get {
                return ResourceManager.GetString("StepByDepthCriticallySmall_F1", resourceCulture);
            }
        }
        
        public static string StepByDepthDesc {
            get {
                return ResourceManager.GetString("StepByDepthDesc", resourceCulture);
            }
        }
        
        public static string StepByDepthGreaterThanZero {
            get {
                return ResourceManager.GetString("StepByDepthGreaterThanZero", resourceCulture);
            }
        }
        
        public static string StepByDepthMustBeGreaterThanZero {
            get {
                return ResourceManager.GetString("StepByDepthMustBeGreaterThanZero", resourceCulture);
            }
        }
        
        public static string StepByDepthVeryHigh_F1 {
            get {
                return ResourceManager.GetString("StepByDepthVeryHigh_F1", resourceCulture);
            }
        }
        
        public static string StepByDepthVerySmall_F1 {
            get {
                return ResourceManager.GetString("StepByDepthVerySmall_F1", resourceCulture);
            }
        }
        
        public static string StepByFlowRateGThZero {
            get {
                return ResourceManager.GetString("StepByFlowRateGThZero", resourceCulture);
            }
        }
        
        public static string StepByROPGThZero {
            get {
                return ResourceManager.GetString("StepByROPGThZero", resourceCulture);
            }
        }
        
        public static string StepByVolumeGreaterThanZero {
            get {
                return ResourceManager.GetString("StepByVolumeGreaterThanZero", resourceCulture);
            }
        }
        
        public static string StepForVerySmallIncreaseIt_F2 {
            get {
                return ResourceManager.GetString("StepForVerySmallIncreaseIt_F2", resourceCulture);
            }
        }
        
        public static string Stratum {
            get {
                return ResourceManager.GetString("Stratum", resourceCulture);
            }
        }
        
        public static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        public static string StringCapacity {
            get {
                return ResourceManager.GetString("StringCapacity", resourceCulture);
            }
        }
        
        public static string StringDisplacement {
            get {
                return ResourceManager.GetString("StringDisplacement", resourceCulture);
            }
        }
        
        public static string StringSections {
            get {
                return ResourceManager.GetString("StringSections", resourceCulture);
            }
        }
        
        public static string Strokes {
            get {
                return ResourceManager.GetString("Strokes", resourceCulture);
            }
        }
        
        public static string StrokesPerMin {
            get {
                return ResourceManager.GetString("StrokesPerMin", resourceCulture);
            }
        }
        
        public static string StSurfaceEquipments {
            get {
                return ResourceManager.GetString("StSurfaceEquipments", resourceCulture);
            }
        }
        
        public static string SurfaceCasing {
            get {
                return ResourceManager.GetString("SurfaceCasing", resourceCulture);
            }
        }
        
        public static string SurfaceEquipment {
            get {
                return ResourceManager.GetString("SurfaceEquipment", resourceCulture);
            }
        }
        
        public static string SurfaceEquipmentPressureLosses {
            get {
                return ResourceManager.GetString("SurfaceEquipmentPressureLosses", resourceCulture);
            }
        }
        
        public static string SurfaceEquipmentVolume {
            get {
                return ResourceManager.GetString("SurfaceEquipmentVolume", resourceCulture);
            }
        }
        
        public static string SurfaceTemperature {
            get {
                return ResourceManager.GetString("SurfaceTemperature", resourceCulture);
            }
        }
        
        public static string SurfEg {
            get {
                return ResourceManager.GetString("SurfEg", resourceCulture);
            }
        }
        
        public static string SurgePressure {
            get {
                return ResourceManager.GetString("SurgePressure", resourceCulture);
            }
        }
        
        public static string SuspendedCuttings {
            get {
                return ResourceManager.GetString("SuspendedCuttings", resourceCulture);
            }
        }
        
        public static string SuspendedCuttingsVolDesc {
            get {
                return ResourceManager.GetString("SuspendedCuttingsVolDesc", resourceCulture);
            }
        }
        
        public static string SwabPressure {
            get {
                return ResourceManager.GetString("SwabPressure", resourceCulture);
            }
        }
        
        public static string Swivel {
            get {
                return ResourceManager.GetString("Swivel", resourceCulture);
            }
        }
        
        public static string SwivelID {
            get {
                return ResourceManager.GetString("SwivelID", resourceCulture);
            }
        }
        
        public static string SwivelLength {
            get {
                return ResourceManager.GetString("SwivelLength", resourceCulture);
            }
        }
        
        public static string Symbol {
            get {
                return ResourceManager.GetString("Symbol", resourceCulture);
            }
        }
        
        public static string SystemHP {
            get {
                return ResourceManager.GetString("SystemHP", resourceCulture);
            }
        }
        
        public static string SystemHydraulicPower {
            get {
                return ResourceManager.GetString("SystemHydraulicPower", resourceCulture);
            }
        }
        
        public static string TauY {
            get {
                return ResourceManager.GetString("TauY", resourceCulture);
            }
        }
        
        public static string Temperature {
            get {
                return ResourceManager.GetString("Temperature", resourceCulture);
            }
        }
        
        public static string TemperatureGradient {
            get {
                return ResourceManager.GetString("TemperatureGradient", resourceCulture);
            }
        }
        
        public static string TemperatureProfile {
            get {
                return ResourceManager.GetString("TemperatureProfile", resourceCulture);
            }
        }
        
        public static string TemperatureProfileDesc {
            get {
                return ResourceManager.GetString("TemperatureProfileDesc", resourceCulture);
            }
        }
        
        public static string TFA {
            get {
                return ResourceManager.GetString("TFA", resourceCulture);
            }
        }
        
        public static string TFAAndNozzles {
            get {
                return ResourceManager.GetString("TFAAndNozzles", resourceCulture);
            }
        }
        
        public static string TFAAndNozzlesDesc {
            get {
                return ResourceManager.GetString("TFAAndNozzlesDesc", resourceCulture);
            }
        }
        
        public static string ThermalConductivity {
            get {
                return ResourceManager.GetString("ThermalConductivity", resourceCulture);
            }
        }
        
        public static string ThermodynamicProperties {
            get {
                return ResourceManager.GetString("ThermodynamicProperties", resourceCulture);
            }
        }
        
        public static string ThermodynamicPropertiesDesc {
            get {
                return ResourceManager.GetString("ThermodynamicPropertiesDesc", resourceCulture);
            }
        }
        
        public static string Time {
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }
        
        public static string TimeLog {
            get {
                return ResourceManager.GetString("TimeLog", resourceCulture);
            }
        }
        
        public static string TimePosition {
            get {
                return ResourceManager.GetString("TimePosition", resourceCulture);
            }
        }
        
        public static string TimeStep {
            get {
                return ResourceManager.GetString("TimeStep", resourceCulture);
            }
        }
        
        public static string TJBox {
            get {
                return ResourceManager.GetString("TJBox", resourceCulture);
            }
        }
        
        public static string TJGreaterThanHoleDiameter_F1 {
            get {
                return ResourceManager.GetString("TJGreaterThanHoleDiameter_F1", resourceCulture);
            }
        }
        
        public static string TJIDNotGreaterID {
            get {
                return ResourceManager.GetString("TJIDNotGreaterID", resourceCulture);
            }
        }
        
        public static string TJODNotLessOD {
            get {
                return ResourceManager.GetString("TJODNotLessOD", resourceCulture);
            }
        }
        
        public static string TJPin {
            get {
                return ResourceManager.GetString("TJPin", resourceCulture);
            }
        }
        
        public static string To {
            get {
                return ResourceManager.GetString("To", resourceCulture);
            }
        }
        
        public static string ToConn {
            get {
                return ResourceManager.GetString("ToConn", resourceCulture);
            }
        }
        
        public static string ToDepth {
            get {
                return ResourceManager.GetString("ToDepth", resourceCulture);
            }
        }
        
        public static string ToDepthAndFromDepthShouldBeDifferent {
            get {
                return ResourceManager.GetString("ToDepthAndFromDepthShouldBeDifferent", resourceCulture);
            }
        }
        
        public static string ToDepthGreaterZeroAndLessHoleDepth {
            get {
                return ResourceManager.GetString("ToDepthGreaterZeroAndLessHoleDepth", resourceCulture);
            }
        }
        
        public static string TongSpace {
            get {
                return ResourceManager.GetString("TongSpace", resourceCulture);
            }
        }
        
        public static string ToolJointID {
            get {
                return ResourceManager.GetString("ToolJointID", resourceCulture);
            }
        }
        
        public static string ToolJointLength {
            get {
                return ResourceManager.GetString("ToolJointLength", resourceCulture);
            }
        }
        
        public static string ToolJointOD {
            get {
                return ResourceManager.GetString("ToolJointOD", resourceCulture);
            }
        }
        
        public static string ToolJoints {
            get {
                return ResourceManager.GetString("ToolJoints", resourceCulture);
            }
        }
        
        public static string ToolJointsTDSDesc {
            get {
                return ResourceManager.GetString("ToolJointsTDSDesc", resourceCulture);
            }
        }
        
        public static string Top {
            get {
                return ResourceManager.GetString("Top", resourceCulture);
            }
        }
        
        public static string TopConnection {
            get {
                return ResourceManager.GetString("TopConnection", resourceCulture);
            }
        }
        
        public static string ToPerformCirculationBitDepthGThZero {
            get {
                return ResourceManager.GetString("ToPerformCirculationBitDepthGThZero", resourceCulture);
            }
        }
        
        public static string TopMD {
            get {
                return ResourceManager.GetString("TopMD", resourceCulture);
            }
        }
        
        public static string TopRSCType {
            get {
                return ResourceManager.GetString("TopRSCType", resourceCulture);
            }
        }
        
        public static string TopShouldBeLessThanShoeDepth {
            get {
                return ResourceManager.GetString("TopShouldBeLessThanShoeDepth", resourceCulture);
            }
        }
        
        public static string TopTVD {
            get {
                return ResourceManager.GetString("TopTVD", resourceCulture);
            }
        }
        
        public static string ToShouldBeGreaterThanFrom {
            get {
                return ResourceManager.GetString("ToShouldBeGreaterThanFrom", resourceCulture);
            }
        }
        
        public static string ToSimulateDislacementBitPositionEqualBottom {
            get {
                return ResourceManager.GetString("ToSimulateDislacementBitPositionEqualBottom", resourceCulture);
            }
        }
        
        public static string Total {
            get {
                return ResourceManager.GetString("Total", resourceCulture);
            }
        }
        
        public static string TotalBedHeight {
            get {
                return ResourceManager.GetString("TotalBedHeight", resourceCulture);
            }
        }
        
        public static string TotalCuttings {
            get {
                return ResourceManager.GetString("TotalCuttings", resourceCulture);
            }
        }
        
        public static string TotalCuttingsDesc {
            get {
                return ResourceManager.GetString("TotalCuttingsDesc", resourceCulture);
            }
        }
        
        public static string TotalFlowAreaGreaterThanZero {
            get {
                return ResourceManager.GetString("TotalFlowAreaGreaterThanZero", resourceCulture);
            }
        }
        
        public static string TotalNumber {
            get {
                return ResourceManager.GetString("TotalNumber", resourceCulture);
            }
        }
        
        public static string TotalNumberOfNozzles {
            get {
                return ResourceManager.GetString("TotalNumberOfNozzles", resourceCulture);
            }
        }
        
        public static string TotalPressureLosses {
            get {
                return ResourceManager.GetString("TotalPressureLosses", resourceCulture);
            }
        }
        
        public static string TotalPumped {
            get {
                return ResourceManager.GetString("TotalPumped", resourceCulture);
            }
        }
        
        public static string TransportEff {
            get {
                return ResourceManager.GetString("TransportEff", resourceCulture);
            }
        }
        
        public static string TransportEfficiency {
            get {
                return ResourceManager.GetString("TransportEfficiency", resourceCulture);
            }
        }
        
        public static string TransportRatio {
            get {
                return ResourceManager.GetString("TransportRatio", resourceCulture);
            }
        }
        
        public static string TransportRatioGThZero {
            get {
                return ResourceManager.GetString("TransportRatioGThZero", resourceCulture);
            }
        }
        
        public static string Tripping {
            get {
                return ResourceManager.GetString("Tripping", resourceCulture);
            }
        }
        
        public static string TrippingMode {
            get {
                return ResourceManager.GetString("TrippingMode", resourceCulture);
            }
        }
        
        public static string TrippingModes {
            get {
                return ResourceManager.GetString("TrippingModes", resourceCulture);
            }
        }
        
        public static string TrippingModesDesc {
            get {
                return ResourceManager.GetString("TrippingModesDesc", resourceCulture);
            }
        }
        
        public static string TrippingOperation {
            get {
                return ResourceManager.GetString("TrippingOperation", resourceCulture);
            }
        }
        
        public static string TrippingOptimization {
            get {
                return ResourceManager.GetString("TrippingOptimization", resourceCulture);
            }
        }
        
        public static string TrippingVelocity {
            get {
                return ResourceManager.GetString("TrippingVelocity", resourceCulture);
            }
        }
        
        public static string TrippingVelProfileContainTwoRecords {
            get {
                return ResourceManager.GetString("TrippingVelProfileContainTwoRecords", resourceCulture);
            }
        }
        
        public static string TurbulentFlow {
            get {
                return ResourceManager.GetString("TurbulentFlow", resourceCulture);
            }
        }
        
        public static string TurnOnAfter {
            get {
                return ResourceManager.GetString("TurnOnAfter", resourceCulture);
            }
        }
        
        public static string TurnOnAfter_Desc {
            get {
                return ResourceManager.GetString("TurnOnAfter_Desc", resourceCulture);
            }
        }
        
        public static string TVD {
            get {
                return ResourceManager.GetString("TVD", resourceCulture);
            }
        }
        
        public static string TVDLength {
            get {
                return ResourceManager.GetString("TVDLength", resourceCulture);
            }
        }
        
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        public static string TypeOfBrineIsReqired {
            get {
                return ResourceManager.GetString("TypeOfBrineIsReqired", resourceCulture);
            }
        }
        
        public static string TypesOfDrillingTools {
            get {
                return ResourceManager.GetString("TypesOfDrillingTools", resourceCulture);
            }
        }
        
        public static string UndefinedKind {
            get {
                return ResourceManager.GetString("UndefinedKind", resourceCulture);
            }
        }
        
        public static string Unidentified {
            get {
                return ResourceManager.GetString("Unidentified", resourceCulture);
            }
        }
        
        public static string UnitOfMeasure {
            get {
                return ResourceManager.GetString("UnitOfMeasure", resourceCulture);
            }
        }
        
        public static string UnitsSystem {
            get {
                return ResourceManager.GetString("UnitsSystem", resourceCulture);
            }
        }
        
        public static string UnitSystemIsRequired {
            get {
                return ResourceManager.GetString("UnitSystemIsRequired", resourceCulture);
            }
        }
        
        public static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        
        public static string UnknownDensity_F1 {
            get {
                return ResourceManager.GetString("UnknownDensity_F1", resourceCulture);
            }
        }
        
        public static string UnknownDensityDefaultValueUsed_F1 {
            get {
                return ResourceManager.GetString("UnknownDensityDefaultValueUsed_F1", resourceCulture);
            }
        }
        
        public static string UnknownGroup {
            get {
                return ResourceManager.GetString("UnknownGroup", resourceCulture);
            }
        }
        
        public static string UnknownSpecificHeatCapacity_F1 {
            get {
                return ResourceManager.GetString("UnknownSpecificHeatCapacity_F1", resourceCulture);
            }
        }
        
        public static string UnknownThermalConductivity_F1 {
            get {
                return ResourceManager.GetString("UnknownThermalConductivity_F1", resourceCulture);
            }
        }
        
        public static string UseEffectOfCuttings {
            get {
                return ResourceManager.GetString("UseEffectOfCuttings", resourceCulture);
            }
        }
        
        public static string UseEffectOfCuttingsPressureLoss {
            get {
                return ResourceManager.GetString("UseEffectOfCuttingsPressureLoss", resourceCulture);
            }
        }
        
        public static string UseEffectOfEccentricity {
            get {
                return ResourceManager.GetString("UseEffectOfEccentricity", resourceCulture);
            }
        }
        
        public static string UseEffectOfEccentricityInPressureLoss {
            get {
                return ResourceManager.GetString("UseEffectOfEccentricityInPressureLoss", resourceCulture);
            }
        }
        
        public static string UseEffectOfRPM {
            get {
                return ResourceManager.GetString("UseEffectOfRPM", resourceCulture);
            }
        }
        
        public static string UseEffectOfRPMInPressureLoss {
            get {
                return ResourceManager.GetString("UseEffectOfRPMInPressureLoss", resourceCulture);
            }
        }
        
        public static string UseEffectOfTJ {
            get {
                return ResourceManager.GetString("UseEffectOfTJ", resourceCulture);
            }
        }
        
        public static string UseEffectOfToolJointsInPressureLoss {
            get {
                return ResourceManager.GetString("UseEffectOfToolJointsInPressureLoss", resourceCulture);
            }
        }
        
        public static string UseFlowRate_F2 {
            get {
                return ResourceManager.GetString("UseFlowRate_F2", resourceCulture);
            }
        }
        
        public static string UseFlowRate_F3 {
            get {
                return ResourceManager.GetString("UseFlowRate_F3", resourceCulture);
            }
        }
        
        public static string UseFlowRateAndROP_F4 {
            get {
                return ResourceManager.GetString("UseFlowRateAndROP_F4", resourceCulture);
            }
        }
        
        public static string UseFlowRateAndRPM_F3 {
            get {
                return ResourceManager.GetString("UseFlowRateAndRPM_F3", resourceCulture);
            }
        }
        
        public static string UseGeothermalProfileDesc {
            get {
                return ResourceManager.GetString("UseGeothermalProfileDesc", resourceCulture);
            }
        }
        
        public static string UseGeothermalTemperature {
            get {
                return ResourceManager.GetString("UseGeothermalTemperature", resourceCulture);
            }
        }
        
        public static string UseManualFlowRateRange {
            get {
                return ResourceManager.GetString("UseManualFlowRateRange", resourceCulture);
            }
        }
        
        public static string UseNextModes_TS_F1 {
            get {
                return ResourceManager.GetString("UseNextModes_TS_F1", resourceCulture);
            }
        }
        
        public static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }
        
        public static string Value1 {
            get {
                return ResourceManager.GetString("Value1", resourceCulture);
            }
        }
        
        public static string Value2 {
            get {
                return ResourceManager.GetString("Value2", resourceCulture);
            }
        }
        
        public static string Value3 {
            get {
                return ResourceManager.GetString("Value3", resourceCulture);
            }
        }
        
        public static string Value4 {
            get {
                return ResourceManager.GetString("Value4", resourceCulture);
            }
        }
        
        public static string ValueAtValue_F4 {
            get {
                return ResourceManager.GetString("ValueAtValue_F4", resourceCulture);
            }
        }
        
        public static string ValueExceedsMaximumAllowed {
            get {
                return ResourceManager.GetString("ValueExceedsMaximumAllowed", resourceCulture);
            }
        }
        
        public static string ValueMustBeGreaterThanZero {
            get {
                return ResourceManager.GetString("ValueMustBeGreaterThanZero", resourceCulture);
            }
        }
        
        public static string ValueOfFIeldInsideRange_F4 {
            get {
                return ResourceManager.GetString("ValueOfFIeldInsideRange_F4", resourceCulture);
            }
        }
        
        public static string ValueOfFIeldLessThan_F3 {
            get {
                return ResourceManager.GetString("ValueOfFIeldLessThan_F3", resourceCulture);
            }
        }
        
        public static string ValueOfGTh_F2 {
            get {
                return ResourceManager.GetString("ValueOfGTh_F2", resourceCulture);
            }
        }
        
        public static string ValueOfStepMustSplitIntervalLessThan250 {
            get {
                return ResourceManager.GetString("ValueOfStepMustSplitIntervalLessThan250", resourceCulture);
            }
        }
        
        public static string ValueOfStepMustSplitIntervalMoreThan10 {
            get {
                return ResourceManager.GetString("ValueOfStepMustSplitIntervalMoreThan10", resourceCulture);
            }
        }
        
        public static string ValueOfStepSplitVolumeLessThan250Intervals {
            get {
                return ResourceManager.GetString("ValueOfStepSplitVolumeLessThan250Intervals", resourceCulture);
            }
        }
        
        public static string ValueOfStepSplitVolumeMoreThan10Intervals {
            get {
                return ResourceManager.GetString("ValueOfStepSplitVolumeMoreThan10Intervals", resourceCulture);
            }
        }
        
        public static string ValueOutOfRange {
            get {
                return ResourceManager.GetString("ValueOutOfRange", resourceCulture);
            }
        }
        
        public static string ValueShouldBeGreaterThan_F1 {
            get {
                return ResourceManager.GetString("ValueShouldBeGreaterThan_F1", resourceCulture);
            }
        }
        
        public static string ValueShouldBeLassThan_F1 {
            get {
                return ResourceManager.GetString("ValueShouldBeLassThan_F1", resourceCulture);
            }
        }
        
        public static string ValueShouldBeLessBottomMDofNextInterval {
            get {
                return ResourceManager.GetString("ValueShouldBeLessBottomMDofNextInterval", resourceCulture);
            }
        }
        
        public static string ValuesMustBeDifferent_F1 {
            get {
                return ResourceManager.GetString("ValuesMustBeDifferent_F1", resourceCulture);
            }
        }
        
        public static string ValveSub {
            get {
                return ResourceManager.GetString("ValveSub", resourceCulture);
            }
        }
        
        public static string VariableNozzlesCount {
            get {
                return ResourceManager.GetString("VariableNozzlesCount", resourceCulture);
            }
        }
        
        public static string VariableNozzlesFlowArea {
            get {
                return ResourceManager.GetString("VariableNozzlesFlowArea", resourceCulture);
            }
        }
        
        public static string Velocity {
            get {
                return ResourceManager.GetString("Velocity", resourceCulture);
            }
        }
        
        public static string Velocity_NGT {
            get {
                return ResourceManager.GetString("Velocity_NGT", resourceCulture);
            }
        }
        
        public static string VelocityProfile {
            get {
                return ResourceManager.GetString("VelocityProfile", resourceCulture);
            }
        }
        
        public static string VerticalDepth {
            get {
                return ResourceManager.GetString("VerticalDepth", resourceCulture);
            }
        }
        
        public static string Viscosity {
            get {
                return ResourceManager.GetString("Viscosity", resourceCulture);
            }
        }
        
        public static string Volume {
            get {
                return ResourceManager.GetString("Volume", resourceCulture);
            }
        }
        
        public static string VolumeBehindCasing {
            get {
                return ResourceManager.GetString("VolumeBehindCasing", resourceCulture);
            }
        }
        
        public static string VolumeBehindCasingDesc {
            get {
                return ResourceManager.GetString("VolumeBehindCasingDesc", resourceCulture);
            }
        }
        
        public static string VolumeChange {
            get {
                return ResourceManager.GetString("VolumeChange", resourceCulture);
            }
        }
        
        public static string VolumeIncrement {
            get {
                return ResourceManager.GetString("VolumeIncrement", resourceCulture);
            }
        }
        
        public static string VolumeIncrementDesc {
            get {
                return ResourceManager.GetString("VolumeIncrementDesc", resourceCulture);
            }
        }
        
        public static string Volumes {
            get {
                return ResourceManager.GetString("Volumes", resourceCulture);
            }
        }
        
        public static string VolumeToBePumped {
            get {
                return ResourceManager.GetString("VolumeToBePumped", resourceCulture);
            }
        }
        
        public static string VolumeToBePumped_PM_Desc {
            get {
                return ResourceManager.GetString("VolumeToBePumped_PM_Desc", resourceCulture);
            }
        }
        
        public static string VolumeToBePumpedDesc {
            get {
                return ResourceManager.GetString("VolumeToBePumpedDesc", resourceCulture);
            }
        }
        
        public static string VolumeToBePumpedShouldBeEqualTotalVolume {
            get {
                return ResourceManager.GetString("VolumeToBePumpedShouldBeEqualTotalVolume", resourceCulture);
            }
        }
        
        public static string WashoutFactor {
            get {
                return ResourceManager.GetString("WashoutFactor", resourceCulture);
            }
        }
        
        public static string Water {
            get {
                return ResourceManager.GetString("Water", resourceCulture);
            }
        }
        
        public static string WaterBrine {
            get {
                return ResourceManager.GetString("WaterBrine", resourceCulture);
            }
        }
        
        public static string WaterBrineNotSpecified {
            get {
                return ResourceManager.GetString("WaterBrineNotSpecified", resourceCulture);
            }
        }
        
        public static string WayToOptimize {
            get {
                return ResourceManager.GetString("WayToOptimize", resourceCulture);
            }
        }
        
        public static string WayToUseWashout {
            get {
                return ResourceManager.GetString("WayToUseWashout", resourceCulture);
            }
        }
        
        public static string Weight {
            get {
                return ResourceManager.GetString("Weight", resourceCulture);
            }
        }
        
        public static string WeightOnBit {
            get {
                return ResourceManager.GetString("WeightOnBit", resourceCulture);
            }
        }
        
        public static string Well {
            get {
                return ResourceManager.GetString("Well", resourceCulture);
            }
        }
        
        public static string WellAndRigData {
            get {
                return ResourceManager.GetString("WellAndRigData", resourceCulture);
            }
        }
        
        public static string Wellbore {
            get {
                return ResourceManager.GetString("Wellbore", resourceCulture);
            }
        }
        
        public static string Wellbores {
            get {
                return ResourceManager.GetString("Wellbores", resourceCulture);
            }
        }
        
        public static string WellConstruction {
            get {
                return ResourceManager.GetString("WellConstruction", resourceCulture);
            }
        }
        
        public static string WellFunction {
            get {
                return ResourceManager.GetString("WellFunction", resourceCulture);
            }
        }
        
        public static string WellFunctions {
            get {
                return ResourceManager.GetString("WellFunctions", resourceCulture);
            }
        }
        
        public static string WellName {
            get {
                return ResourceManager.GetString("WellName", resourceCulture);
            }
        }
        
        public static string WellNameIsRequired {
            get {
                return ResourceManager.GetString("WellNameIsRequired", resourceCulture);
            }
        }
        
        public static string WellPad {
            get {
                return ResourceManager.GetString("WellPad", resourceCulture);
            }
        }
        
        public static string WellPath {
            get {
                return ResourceManager.GetString("WellPath", resourceCulture);
            }
        }
        
        public static string WellPathDesc {
            get {
                return ResourceManager.GetString("WellPathDesc", resourceCulture);
            }
        }
        
        public static string WellProfile {
            get {
                return ResourceManager.GetString("WellProfile", resourceCulture);
            }
        }
        
        public static string WellProfiles {
            get {
                return ResourceManager.GetString("WellProfiles", resourceCulture);
            }
        }
        
        public static string Wells {
            get {
                return ResourceManager.GetString("Wells", resourceCulture);
            }
        }
        
        public static string WellTrajectoryProfile {
            get {
                return ResourceManager.GetString("WellTrajectoryProfile", resourceCulture);
            }
        }
        
        public static string WellType {
            get {
                return ResourceManager.GetString("WellType", resourceCulture);
            }
        }
        
        public static string WellTypes {
            get {
                return ResourceManager.GetString("WellTypes", resourceCulture);
            }
        }
        
        public static string WellVolume {
            get {
                return ResourceManager.GetString("WellVolume", resourceCulture);
            }
        }
        
        public static string WrongModeForDisplacement {
            get {
                return ResourceManager.GetString("WrongModeForDisplacement", resourceCulture);
            }
        }
        
        public static string WrongModeForTripping {
            get {
                return ResourceManager.GetString("WrongModeForTripping", resourceCulture);
            }
        }
        
        public static string YeildPoint {
            get {
                return ResourceManager.GetString("YeildPoint", resourceCulture);
            }
        }
        
        public static string YieldStress {
            get {
                return ResourceManager.GetString("YieldStress", resourceCulture);
            }
        }
        
        public static string YP {
            get {
                return ResourceManager.GetString("YP", resourceCulture);
            }
        }
    }
}
