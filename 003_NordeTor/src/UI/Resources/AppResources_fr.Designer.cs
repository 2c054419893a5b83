namespace NordeTor.UI.Resources {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la recherche de chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatique par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.1.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public partial class AppResources_fr {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources_fr() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager, respectivement, mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NordeTor.NordeTor.Resources.AppResources.fr", typeof(AppResources_fr).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Après avoir ouvert la valve, cliquez sur Confirmer pour confirmer un point %0.
        /// </summary>
        public static string _0PctPoint {
            get {
                return ResourceManager.GetString("_0PctPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Silicagel idéal (0%sat).
        /// </summary>
        public static string _0PctSatDO {
            get {
                return ResourceManager.GetString("_0PctSatDO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à De la glace dans de l&apos;eau (0 % de saturation).
        /// </summary>
        public static string _0PctSatTemp {
            get {
                return ResourceManager.GetString("_0PctSatTemp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Étalonner le point 0 % de saturation.
        /// </summary>
        public static string _0PctSatTitle {
            get {
                return ResourceManager.GetString("_0PctSatTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Après avoir ouvert la valve, cliquez sur Confirmer pour confirmer un point %100.
        /// </summary>
        public static string _100PctPoint {
            get {
                return ResourceManager.GetString("_100PctPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Au niveau de la mer, utilisez 1013,25. Pour une autre altitude, utilisez un baromètre calibré pour fournir la valeur correcte en hPa.
        /// </summary>
        public static string _100PctSatBaroPressure {
            get {
                return ResourceManager.GetString("_100PctSatBaroPressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Conservez les sondes de 100 % sat DO dans un récipient hermétique.
        /// </summary>
        public static string _100PctSatDO {
            get {
                return ResourceManager.GetString("_100PctSatDO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à De l&apos;eau bouillante (100 % de saturation).
        /// </summary>
        public static string _100PctSatTemp {
            get {
                return ResourceManager.GetString("_100PctSatTemp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Étalonner le point 100 % de saturation.
        /// </summary>
        public static string _100PctSatTitle {
            get {
                return ResourceManager.GetString("_100PctSatTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Abs Press.
        /// </summary>
        public static string AbbvrAbsolutePressure {
            get {
                return ResourceManager.GetString("AbbvrAbsolutePressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Accum PAR.
        /// </summary>
        public static string AbbvrAccumulatedPAR {
            get {
                return ResourceManager.GetString("AbbvrAccumulatedPAR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Accum SR.
        /// </summary>
        public static string AbbvrAccumulatedSR {
            get {
                return ResourceManager.GetString("AbbvrAccumulatedSR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à AC current.
        /// </summary>
        public static string AbbvrACCurrent {
            get {
                return ResourceManager.GetString("AbbvrACCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Active Energy.
        /// </summary>
        public static string AbbvrActiveEnergy {
            get {
                return ResourceManager.GetString("AbbvrActiveEnergy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Active Pwr.
        /// </summary>
        public static string AbbvrActivePower {
            get {
                return ResourceManager.GetString("AbbvrActivePower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à AC volts.
        /// </summary>
        public static string AbbvrACVoltage {
            get {
                return ResourceManager.GetString("AbbvrACVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Air Velocity.
        /// </summary>
        public static string AbbvrAirVelocity {
            get {
                return ResourceManager.GetString("AbbvrAirVelocity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Apparent Pwr.
        /// </summary>
        public static string AbbvrApparentPower {
            get {
                return ResourceManager.GetString("AbbvrApparentPower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Dielectric Permittivity.
        /// </summary>
        public static string AbbvrApperentDielectricPermittivity {
            get {
                return ResourceManager.GetString("AbbvrApperentDielectricPermittivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Baro Press.
        /// </summary>
        public static string AbbvrBarometricPressure {
            get {
                return ResourceManager.GetString("AbbvrBarometricPressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Battery.
        /// </summary>
        public static string AbbvrBattery {
            get {
                return ResourceManager.GetString("AbbvrBattery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à CO2.
        /// </summary>
        public static string AbbvrCO2 {
            get {
                return ResourceManager.GetString("AbbvrCO2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Airflow.
        /// </summary>
        public static string AbbvrCompressedAirflow {
            get {
                return ResourceManager.GetString("AbbvrCompressedAirflow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Conductivity.
        /// </summary>
        public static string AbbvrConductivity {
            get {
                return ResourceManager.GetString("AbbvrConductivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Count.
        /// </summary>
        public static string AbbvrCount {
            get {
                return ResourceManager.GetString("AbbvrCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Daily LI.
        /// </summary>
        public static string AbbvrDailyLightIntegral {
            get {
                return ResourceManager.GetString("AbbvrDailyLightIntegral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Dail SI.
        /// </summary>
        public static string AbbvrDailySolarIntegral {
            get {
                return ResourceManager.GetString("AbbvrDailySolarIntegral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à DC current.
        /// </summary>
        public static string AbbvrDCCurrent {
            get {
                return ResourceManager.GetString("AbbvrDCCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Dew Pt.
        /// </summary>
        public static string AbbvrDewPoint {
            get {
                return ResourceManager.GetString("AbbvrDewPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Diff Press.
        /// </summary>
        public static string AbbvrDifferentialPressure {
            get {
                return ResourceManager.GetString("AbbvrDifferentialPressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à DO.
        /// </summary>
        public static string AbbvrDissolvedOxygen {
            get {
                return ResourceManager.GetString("AbbvrDissolvedOxygen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à DO Freshwtr.
        /// </summary>
        public static string AbbvrDOFreshwater {
            get {
                return ResourceManager.GetString("AbbvrDOFreshwater", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Eltrc Chrg.
        /// </summary>
        public static string AbbvrElectricCharge {
            get {
                return ResourceManager.GetString("AbbvrElectricCharge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Energy.
        /// </summary>
        public static string AbbvrEnergy {
            get {
                return ResourceManager.GetString("AbbvrEnergy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Gauge Press.
        /// </summary>
        public static string AbbvrGaugePressure {
            get {
                return ResourceManager.GetString("AbbvrGaugePressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  High Range.
        /// </summary>
        public static string AbbvrHighRangeConductivity {
            get {
                return ResourceManager.GetString("AbbvrHighRangeConductivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Humidty.
        /// </summary>
        public static string AbbvrHumidity {
            get {
                return ResourceManager.GetString("AbbvrHumidity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à In-Air PAR.
        /// </summary>
        public static string AbbvrInAirPAR {
            get {
                return ResourceManager.GetString("AbbvrInAirPAR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Light.
        /// </summary>
        public static string AbbvrLight {
            get {
                return ResourceManager.GetString("AbbvrLight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Low Range.
        /// </summary>
        public static string AbbvrLowRangeConductivity {
            get {
                return ResourceManager.GetString("AbbvrLowRangeConductivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Millivolt.
        /// </summary>
        public static string AbbvrMillivolt {
            get {
                return ResourceManager.GetString("AbbvrMillivolt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fld Capct.
        /// </summary>
        public static string AbbvrPercentFieldCapacity {
            get {
                return ResourceManager.GetString("AbbvrPercentFieldCapacity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à % Saturation.
        /// </summary>
        public static string AbbvrPercentSaturation {
            get {
                return ResourceManager.GetString("AbbvrPercentSaturation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à pH.
        /// </summary>
        public static string AbbvrpH {
            get {
                return ResourceManager.GetString("AbbvrpH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à PAR.
        /// </summary>
        public static string AbbvrPhotosyntheticallyActiveRadiation {
            get {
                return ResourceManager.GetString("AbbvrPhotosyntheticallyActiveRadiation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pwr.
        /// </summary>
        public static string AbbvrPower {
            get {
                return ResourceManager.GetString("AbbvrPower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pwr factor.
        /// </summary>
        public static string AbbvrPowerFactor {
            get {
                return ResourceManager.GetString("AbbvrPowerFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pressure.
        /// </summary>
        public static string AbbvrPressure {
            get {
                return ResourceManager.GetString("AbbvrPressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à PXFlow.
        /// </summary>
        public static string AbbvrPXFlowRate {
            get {
                return ResourceManager.GetString("AbbvrPXFlowRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à PXPressure.
        /// </summary>
        public static string AbbvrPXPressure {
            get {
                return ResourceManager.GetString("AbbvrPXPressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à PXResistance.
        /// </summary>
        public static string AbbvrPXRenalResistance {
            get {
                return ResourceManager.GetString("AbbvrPXRenalResistance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Reactive Energy.
        /// </summary>
        public static string AbbvrReactiveEnergy {
            get {
                return ResourceManager.GetString("AbbvrReactiveEnergy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à RMS current.
        /// </summary>
        public static string AbbvrRMSCurrent {
            get {
                return ResourceManager.GetString("AbbvrRMSCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à RMS Volts.
        /// </summary>
        public static string AbbvrRMSVoltage {
            get {
                return ResourceManager.GetString("AbbvrRMSVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Salinity.
        /// </summary>
        public static string AbbvrSalinity {
            get {
                return ResourceManager.GetString("AbbvrSalinity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Soil Temp.
        /// </summary>
        public static string AbbvrSoilTemperature {
            get {
                return ResourceManager.GetString("AbbvrSoilTemperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Solar Radiation.
        /// </summary>
        public static string AbbvrSolarRadiation {
            get {
                return ResourceManager.GetString("AbbvrSolarRadiation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Spe Cond.
        /// </summary>
        public static string AbbvrSpecificConductivity {
            get {
                return ResourceManager.GetString("AbbvrSpecificConductivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Temp.
        /// </summary>
        public static string AbbvrTemperature {
            get {
                return ResourceManager.GetString("AbbvrTemperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Thermocouple.
        /// </summary>
        public static string AbbvrThermocouple {
            get {
                return ResourceManager.GetString("AbbvrThermocouple", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Tilt.
        /// </summary>
        public static string AbbvrTilt {
            get {
                return ResourceManager.GetString("AbbvrTilt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Tilt Direction.
        /// </summary>
        public static string AbbvrTiltDirection {
            get {
                return ResourceManager.GetString("AbbvrTiltDirection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  TDS.
        /// </summary>
        public static string AbbvrTotalDissolvableSolids {
            get {
                return ResourceManager.GetString("AbbvrTotalDissolvableSolids", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Und Ac.PAR.
        /// </summary>
        public static string AbbvrUnderwaterAccumulatedPAR {
            get {
                return ResourceManager.GetString("AbbvrUnderwaterAccumulatedPAR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Und DLI.
        /// </summary>
        public static string AbbvrUnderwaterDLI {
            get {
                return ResourceManager.GetString("AbbvrUnderwaterDLI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Und PAR.
        /// </summary>
        public static string AbbvrUnderwaterPAR {
            get {
                return ResourceManager.GetString("AbbvrUnderwaterPAR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Vapor Press Def.
        /// </summary>
        public static string AbbvrVaporPressureDeficit {
            get {
                return ResourceManager.GetString("AbbvrVaporPressureDeficit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à VOC.
        /// </summary>
        public static string AbbvrVolatileOgranicCompound {
            get {
                return ResourceManager.GetString("AbbvrVolatileOgranicCompound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Volts.
        /// </summary>
        public static string AbbvrVoltage {
            get {
                return ResourceManager.GetString("AbbvrVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à WC.
        /// </summary>
        public static string AbbvrVolumetricWaterContent {
            get {
                return ResourceManager.GetString("AbbvrVolumetricWaterContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Vol WC Mineral .
        /// </summary>
        public static string AbbvrVolumetricWaterContentMineral {
            get {
                return ResourceManager.GetString("AbbvrVolumetricWaterContentMineral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à   Vol WC Soiless .
        /// </summary>
        public static string AbbvrVolumetricWaterContentSoilless {
            get {
                return ResourceManager.GetString("AbbvrVolumetricWaterContentSoilless", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Depth.
        /// </summary>
        public static string AbbvrWaterDepth {
            get {
                return ResourceManager.GetString("AbbvrWaterDepth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Water Flow.
        /// </summary>
        public static string AbbvrWaterFlow {
            get {
                return ResourceManager.GetString("AbbvrWaterFlow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Channels.
        /// </summary>
        public static string AddChannels {
            get {
                return ResourceManager.GetString("AddChannels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fav.
        /// </summary>
        public static string AddFavouriteLabel {
            get {
                return ResourceManager.GetString("AddFavouriteLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Informations supplémentaires.
        /// </summary>
        public static string AdditionalLoggerInfoHeader {
            get {
                return ResourceManager.GetString("AdditionalLoggerInfoHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mode administrateur.
        /// </summary>
        public static string AdminModePageTitle {
            get {
                return ResourceManager.GetString("AdminModePageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le mode d’administration est destiné à faciliter le diagnostic.
        ///Ces fonctions doivent être utilisées uniquement lorsque vous êtes guidé par l’assistance Telnotro.
        ///
        ///Voulez-vous continuer à activer le mode d’administration?.
        /// </summary>
        public static string AdminModeWarningMessage {
            get {
                return ResourceManager.GetString("AdminModeWarningMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Propriétés avancées du capteur.
        /// </summary>
        public static string AdvancedSensorProperties {
            get {
                return ResourceManager.GetString("AdvancedSensorProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Alarmes.
        /// </summary>
        public static string AlarmsLabel {
            get {
                return ResourceManager.GetString("AlarmsLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Heures ampères.
        /// </summary>
        public static string AmpHours {
            get {
                return ResourceManager.GetString("AmpHours", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Heures Amp (Ah).
        /// </summary>
        public static string AmpHoursUnit {
            get {
                return ResourceManager.GetString("AmpHoursUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ampères (A).
        /// </summary>
        public static string Amps {
            get {
                return ResourceManager.GetString("Amps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Module analogique.
        /// </summary>
        public static string AnalogModule {
            get {
                return ResourceManager.GetString("AnalogModule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le changement de paramètres vous obligera à redémarrer votre enregistreur..
        /// </summary>
        public static string ApnPowerCycleMessage {
            get {
                return ResourceManager.GetString("ApnPowerCycleMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Autoriser l&apos;application Telnotro à recueillir des données analytiques de base?.
        /// </summary>
        public static string AppAnalytics {
            get {
                return ResourceManager.GetString("AppAnalytics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;application Telnotro Mobile collecte des informations de diagnostic et d&apos;utilisation pour aider Telnotro à résoudre les bogues et à améliorer ses produits et services.
        ///
        ///Ces données peuvent également être visualisées lorsqu&apos;est activé le mode d&apos;administration.
        ///.
        /// </summary>
        public static string AppAnalyticsMessage {
            get {
                return ResourceManager.GetString("AppAnalyticsMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à À propos.
        /// </summary>
        public static string AppInfoTitle {
            get {
                return ResourceManager.GetString("AppInfoTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Application mobile Telnotro.
        /// </summary>
        public static string AppName {
            get {
                return ResourceManager.GetString("AppName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nom de l&apos;application.
        /// </summary>
        public static string AppNameTitle {
            get {
                return ResourceManager.GetString("AppNameTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Version de l&apos;application.
        /// </summary>
        public static string AppVersionTitle {
            get {
                return ResourceManager.GetString("AppVersionTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Avr.
        /// </summary>
        public static string AprilMonthLabel {
            get {
                return ResourceManager.GetString("AprilMonthLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Voulez-vous vraiment synchroniser avec l&apos;ordinateur téléchargé?.
        /// </summary>
        public static string AreYouSureShuttleSyncClock {
            get {
                return ResourceManager.GetString("AreYouSureShuttleSyncClock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Août.
        /// </summary>
        public static string AugustMonthLabel {
            get {
                return ResourceManager.GetString("AugustMonthLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Puissance moyenne par interval.
        /// </summary>
        public static string AveragePowerPerInterval {
            get {
                return ResourceManager.GetString("AveragePowerPerInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de calculer la moyenne du vecteur. Assurez-vous que le décalage de config de l&apos;enregistreur est défini sur GMT..
        /// </summary>
        public static string AverageSeriesNullErrorMsg {
            get {
                return ResourceManager.GetString("AverageSeriesNullErrorMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;en-tête est incorrect.
        /// </summary>
        public static string BadHeader {
            get {
                return ResourceManager.GetString("BadHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fichier de données barométriques.
        /// </summary>
        public static string BaroDataFileTitle {
            get {
                return ResourceManager.GetString("BaroDataFileTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;ensemble de données barométriques peut contenir un ou plusieurs canaux. Pour U26-001, choisissez un canal qui représente la pression absolue dans les unités d&apos;ingénierie en Hecto Pascal (hPa). .
        /// </summary>
        public static string BaroFilePickInfoForU26Message {
            get {
                return ResourceManager.GetString("BaroFilePickInfoForU26Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Veuillez entrer un nombre valide..
        /// </summary>
        public static string BaroPressureNumericOnlyValidation {
            get {
                return ResourceManager.GetString("BaroPressureNumericOnlyValidation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;enregistreur Beep clignotera quand un point d&apos;étalonnage est obtenu..
        /// </summary>
        public static string BeepLoggerLabel {
            get {
                return ResourceManager.GetString("BeepLoggerLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Configurer des enregistreurs.
        /// </summary>
        public static string BulkConfigure {
            get {
                return ResourceManager.GetString("BulkConfigure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Abandonner la configuration?.
        /// </summary>
        public static string BulkConfigureCancelTitle {
            get {
                return ResourceManager.GetString("BulkConfigureCancelTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Si vous souhaitez modifier la configuration des enregistreurs appareillés, cliquez sur le bouton Précédent et sélectionnez les paramètres de configuration que vous souhaitez modifier..
        /// </summary>
        public static string BulkConfigureFooterMessage {
            get {
                return ResourceManager.GetString("BulkConfigureFooterMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La configuration est en cours pour les enregistreurs appareillés..
        /// </summary>
        public static string BulkConfigureRunningStatusMessage {
            get {
                return ResourceManager.GetString("BulkConfigureRunningStatusMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Configuration - summary.
        /// </summary>
        public static string BulkConfigureSummaryTitle {
            get {
                return ResourceManager.GetString("BulkConfigureSummaryTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Interrompre le téléchargement?.
        /// </summary>
        public static string BulkDownloadCancelTitle {
            get {
                return ResourceManager.GetString("BulkDownloadCancelTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Téléchargement échoué.
        /// </summary>
        public static string BulkDownloadFailedTitle {
            get {
                return ResourceManager.GetString("BulkDownloadFailedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sélectionnez ci-dessous l&apos;enregistreur qui vous intéresse, vous pourrez consulter les données téléchargées..
        /// </summary>
        public static string BulkDownloadFooterMessage {
            get {
                return ResourceManager.GetString("BulkDownloadFooterMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Téléchargement.
        /// </summary>
        public static string BulkDownloadLabel {
            get {
                return ResourceManager.GetString("BulkDownloadLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Téléchargement en cours.
        /// </summary>
        public static string BulkDownloadProgrssTitle {
            get {
                return ResourceManager.GetString("BulkDownloadProgrssTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Téléchargement en attente.
        /// </summary>
        public static string BulkDownloadQueuedTitle {
            get {
                return ResourceManager.GetString("BulkDownloadQueuedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Téléchargement terminé.
        /// </summary>
        public static string BulkDownloadSuccessfulTitle {
            get {
                return ResourceManager.GetString("BulkDownloadSuccessfulTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Téléchargement - conclusion.
        /// </summary>
        public static string BulkDownloadSummaryTitle {
            get {
                return ResourceManager.GetString("BulkDownloadSummaryTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Interrompre l&apos;exportation&apos;?.
        /// </summary>
        public static string BulkExportCancelTitle {
            get {
                return ResourceManager.GetString("BulkExportCancelTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exportation terminée.
        /// </summary>
        public static string BulkExportCompletedStatusMessae {
            get {
                return ResourceManager.GetString("BulkExportCompletedStatusMessae", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;exportation a échoué pour les enregistreurs appareillés..
        /// </summary>
        public static string BulkExportFailedStatusMessae {
            get {
                return ResourceManager.GetString("BulkExportFailedStatusMessae", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pour revenir au téléchargement, sélectionnez l&apos;icône ci-dessous. Pour exporter les données sélectionnées, sélectionnez l&apos;onglet d&apos;enregistreur correspondant. Balayez les titres pour parcourir les résultats..
        /// </summary>
        public static string BulkExportFooterMessage {
            get {
                return ResourceManager.GetString("BulkExportFooterMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exportation en cours pour les enregistreurs appareillés.
        /// </summary>
        public static string BulkExportRunningStatusMessae {
            get {
                return ResourceManager.GetString("BulkExportRunningStatusMessae", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sélectionnez ci-dessous un enregistreur et un fichier à partager..
        /// </summary>
        public static string BulkExportShareMessage {
            get {
                return ResourceManager.GetString("BulkExportShareMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exporter - conclusion.
        /// </summary>
        public static string BulkExportSummary {
            get {
                return ResourceManager.GetString("BulkExportSummary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à À propos d’HOBOconnect.
        /// </summary>
        public static string ButtonAboutHC {
            get {
                return ResourceManager.GetString("ButtonAboutHC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter Étalonnage.
        /// </summary>
        public static string ButtonAddCalibration {
            get {
                return ResourceManager.GetString("ButtonAddCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Précédent.
        /// </summary>
        public static string ButtoNameBack {
            get {
                return ResourceManager.GetString("ButtoNameBack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Étalonner.
        /// </summary>
        public static string ButtonCalibrate {
            get {
                return ResourceManager.GetString("ButtonCalibrate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fermer.
        /// </summary>
        public static string ButtonClose {
            get {
                return ResourceManager.GetString("ButtonClose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fermer la connexion.
        /// </summary>
        public static string ButtonCloseConnection {
            get {
                return ResourceManager.GetString("ButtonCloseConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Compiler les statistiques.
        /// </summary>
        public static string ButtonCompileStats {
            get {
                return ResourceManager.GetString("ButtonCompileStats", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Configurer.
        /// </summary>
        public static string ButtonConfigure {
            get {
                return ResourceManager.GetString("ButtonConfigure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Passer outre.
        /// </summary>
        public static string ButtonDiscard {
            get {
                return ResourceManager.GetString("ButtonDiscard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Non, ne pas installer.
        /// </summary>
        public static string ButtonDontUpdate {
            get {
                return ResourceManager.GetString("ButtonDontUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Activer Bluetooth®.
        /// </summary>
        public static string ButtonEnableBluetooth {
            get {
                return ResourceManager.GetString("ButtonEnableBluetooth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Terminer l&apos;étalonnage.
        /// </summary>
        public static string ButtonFinishCalibration {
            get {
                return ResourceManager.GetString("ButtonFinishCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Activer.
        /// </summary>
        public static string ButtonNameActivate {
            get {
                return ResourceManager.GetString("ButtonNameActivate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter.
        /// </summary>
        public static string ButtonNameAdd {
            get {
                return ResourceManager.GetString("ButtonNameAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter des canaux.
        /// </summary>
        public static string ButtonNameAddChannels {
            get {
                return ResourceManager.GetString("ButtonNameAddChannels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter un intervalle.
        /// </summary>
        public static string ButtonNameAddInterval {
            get {
                return ResourceManager.GetString("ButtonNameAddInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Annuler.
        /// </summary>
        public static string ButtonNameCancel {
            get {
                return ResourceManager.GetString("ButtonNameCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Choisir.
        /// </summary>
        public static string ButtonNameChoose {
            get {
                return ResourceManager.GetString("ButtonNameChoose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Effacer les données.
        /// </summary>
        public static string ButtonNameClearData {
            get {
                return ResourceManager.GetString("ButtonNameClearData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Configurer.
        /// </summary>
        public static string ButtonNameConfigure {
            get {
                return ResourceManager.GetString("ButtonNameConfigure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Confirmer.
        /// </summary>
        public static string ButtonNameConfirm {
            get {
                return ResourceManager.GetString("ButtonNameConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Se connecter.
        /// </summary>
        public static string ButtonNameConnect {
            get {
                return ResourceManager.GetString("ButtonNameConnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Informations de contact.
        /// </summary>
        public static string ButtonNameContactInformation {
            get {
                return ResourceManager.GetString("ButtonNameContactInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Continuer.
        /// </summary>
        public static string ButtonNameContinue {
            get {
                return ResourceManager.GetString("ButtonNameContinue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à OK.
        /// </summary>
        public static string ButtonNameDone {
            get {
                return ResourceManager.GetString("ButtonNameDone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ne pas exporter.
        /// </summary>
        public static string ButtonNameDontExport {
            get {
                return ResourceManager.GetString("ButtonNameDontExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ne plus afficher.
        /// </summary>
        public static string ButtonNameDontShowAgain {
            get {
                return ResourceManager.GetString("ButtonNameDontShowAgain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ne plus afficher ce message.
        /// </summary>
        public static string ButtonNameDontShowThisMessageAgain {
            get {
                return ResourceManager.GetString("ButtonNameDontShowThisMessageAgain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exporter et partager.
        /// </summary>
        public static string ButtonNameExportAndShare {
            get {
                return ResourceManager.GetString("ButtonNameExportAndShare", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exporter CSV.
        /// </summary>
        public static string ButtonNameExportCSV {
            get {
                return ResourceManager.GetString("ButtonNameExportCSV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exporter PNG.
        /// </summary>
        public static string ButtonNameExportPNG {
            get {
                return ResourceManager.GetString("ButtonNameExportPNG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Contrat de licence logicielle.
        /// </summary>
        public static string ButtonNameLicenseAgreement {
            get {
                return ResourceManager.GetString("ButtonNameLicenseAgreement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Se déconnecter.
        /// </summary>
        public static string ButtonNameLogout {
            get {
                return ResourceManager.GetString("ButtonNameLogout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Migrer.
        /// </summary>
        public static string ButtonNameMigrate {
            get {
                return ResourceManager.GetString("ButtonNameMigrate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Suivant.
        /// </summary>
        public static string ButtonNameNext {
            get {
                return ResourceManager.GetString("ButtonNameNext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Non.
        /// </summary>
        public static string ButtonNameNo {
            get {
                return ResourceManager.GetString("ButtonNameNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à OK.
        /// </summary>
        public static string ButtonNameOk {
            get {
                return ResourceManager.GetString("ButtonNameOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Assistance en ligne.
        /// </summary>
        public static string ButtonNameOnlineSupport {
            get {
                return ResourceManager.GetString("ButtonNameOnlineSupport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ouvrir.
        /// </summary>
        public static string ButtonNameOpen {
            get {
                return ResourceManager.GetString("ButtonNameOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pause.
        /// </summary>
        public static string ButtonNamePause {
            get {
                return ResourceManager.GetString("ButtonNamePause", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Politique de confidentialité.
        /// </summary>
        public static string ButtonNamePrivacyPolicy {
            get {
                return ResourceManager.GetString("ButtonNamePrivacyPolicy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Procéder.
        /// </summary>
        public static string ButtonNameProceed {
            get {
                return ResourceManager.GetString("ButtonNameProceed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Reset.
        /// </summary>
        public static string ButtonNameReset {
            get {
                return ResourceManager.GetString("ButtonNameReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Réessayer.
        /// </summary>
        public static string ButtonNameRetry {
            get {
                return ResourceManager.GetString("ButtonNameRetry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Enregistrer.
        /// </summary>
        public static string ButtonNameSave {
            get {
                return ResourceManager.GetString("ButtonNameSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Définir.
        /// </summary>
        public static string ButtonNameSet {
            get {
                return ResourceManager.GetString("ButtonNameSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ignorer.
        /// </summary>
        public static string ButtonNameSkip {
            get {
                return ResourceManager.GetString("ButtonNameSkip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Démarrer.
        /// </summary>
        public static string ButtonNameStart {
            get {
                return ResourceManager.GetString("ButtonNameStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Recommencer.
        /// </summary>
        public static string ButtonNameStartOver {
            get {
                return ResourceManager.GetString("ButtonNameStartOver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Stop.
        /// </summary>
        public static string ButtonNameStop {
            get {
                return ResourceManager.GetString("ButtonNameStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Support.
        /// </summary>
        public static string ButtonNameSupport {
            get {
                return ResourceManager.GetString("ButtonNameSupport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Dispositifs pris en charge.
        /// </summary>
        public static string ButtonNameSupportedDevices {
            get {
                return ResourceManager.GetString("ButtonNameSupportedDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à MISE À JOUR DU MICROLOGICIEL.
        /// </summary>
        public static string ButtonNameUpdateFirmware {
            get {
                return ResourceManager.GetString("ButtonNameUpdateFirmware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Guides d&apos;utilisation et manuels.
        /// </summary>
        public static string ButtonNameUserGuideAndManuals {
            get {
                return ResourceManager.GetString("ButtonNameUserGuideAndManuals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valider.
        /// </summary>
        public static string ButtonNameValidate {
            get {
                return ResourceManager.GetString("ButtonNameValidate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Oui.
        /// </summary>
        public static string ButtonNameYes {
            get {
                return ResourceManager.GetString("ButtonNameYes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Oui, intialiser.
        /// </summary>
        public static string ButtonNameYesInitialize {
            get {
                return ResourceManager.GetString("ButtonNameYesInitialize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Non.
        /// </summary>
        public static string ButtonNo {
            get {
                return ResourceManager.GetString("ButtonNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à OK.
        /// </summary>
        public static string ButtonOK {
            get {
                return ResourceManager.GetString("ButtonOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ouvrir un fichier de données.
        /// </summary>
        public static string ButtonOpenDatafile {
            get {
                return ResourceManager.GetString("ButtonOpenDatafile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ouvrir les paramètres.
        /// </summary>
        public static string ButtonOpenSettings {
            get {
                return ResourceManager.GetString("ButtonOpenSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Réinitialiser l&apos;enregistreur.
        /// </summary>
        public static string ButtonRecoverLogger {
            get {
                return ResourceManager.GetString("ButtonRecoverLogger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Actualiser.
        /// </summary>
        public static string ButtonRefresh {
            get {
                return ResourceManager.GetString("ButtonRefresh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Notes de publication d’HOBOconnect.
        /// </summary>
        public static string ButtonReleaseNotesHC {
            get {
                return ResourceManager.GetString("ButtonReleaseNotesHC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Réinitialiser Mes appareils.
        /// </summary>
        public static string ButtonResetMyDevices {
            get {
                return ResourceManager.GetString("ButtonResetMyDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Enregistrer les données.
        /// </summary>
        public static string ButtonSaveData {
            get {
                return ResourceManager.GetString("ButtonSaveData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sélectionner un fichier CSV.
        /// </summary>
        public static string ButtonSelectCSVFile {
            get {
                return ResourceManager.GetString("ButtonSelectCSVFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Partager.
        /// </summary>
        public static string ButtonShare {
            get {
                return ResourceManager.GetString("ButtonShare", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à PARTAGER LE JOURNAL AVEC TELNOTRO.
        /// </summary>
        public static string ButtonShareLogwithTelnotro {
            get {
                return ResourceManager.GetString("ButtonShareLogwithTelnotro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Démarrer l&apos;étalonnage.
        /// </summary>
        public static string ButtonStartMXCTDCalibration {
            get {
                return ResourceManager.GetString("ButtonStartMXCTDCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Toujours connecté.
        /// </summary>
        public static string ButtonStayConnected {
            get {
                return ResourceManager.GetString("ButtonStayConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Accorder l&apos;autorisation .
        /// </summary>
        public static string ButtonTextGrantPermission {
            get {
                return ResourceManager.GetString("ButtonTextGrantPermission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Démarrer rapidement.
        /// </summary>
        public static string ButtontNameQuickStart {
            get {
                return ResourceManager.GetString("ButtontNameQuickStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Réessayer.
        /// </summary>
        public static string ButtonTryAgain {
            get {
                return ResourceManager.GetString("ButtonTryAgain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mettre à jour.
        /// </summary>
        public static string ButtonUpdate {
            get {
                return ResourceManager.GetString("ButtonUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Oui.
        /// </summary>
        public static string ButtonYes {
            get {
                return ResourceManager.GetString("ButtonYes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;intervalle de journalisation minimal pour ce capteur est de 1 seconde. Sélectionnez un intervalle de journalisation de 1 seconde ou plus long..
        /// </summary>
        public static string BypassMinLoggingIntervalMsg {
            get {
                return ResourceManager.GetString("BypassMinLoggingIntervalMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ignorer l’intervalle d’inactivité plus court.
        /// </summary>
        public static string BypassShortInactivityTimerLabel {
            get {
                return ResourceManager.GetString("BypassShortInactivityTimerLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Conductance calculée.
        /// </summary>
        public static string CalculatedConductanceLabel {
            get {
                return ResourceManager.GetString("CalculatedConductanceLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Calcul de la conductance en cours....
        /// </summary>
        public static string CalculatingConductanceLabel {
            get {
                return ResourceManager.GetString("CalculatingConductanceLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Étalonner à partir de l&apos;enregistreur.
        /// </summary>
        public static string Calibratefromlogger {
            get {
                return ResourceManager.GetString("Calibratefromlogger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Étalonner un enregistreur.
        /// </summary>
        public static string CalibrateLoggerLabel {
            get {
                return ResourceManager.GetString("CalibrateLoggerLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Constante d&apos;étalonnage.
        /// </summary>
        public static string CalibrationConstantLabel {
            get {
                return ResourceManager.GetString("CalibrationConstantLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date de l&apos;étalonnage.
        /// </summary>
        public static string CalibrationDate {
            get {
                return ResourceManager.GetString("CalibrationDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur d&apos;étalonnage.
        /// </summary>
        public static string CalibrationErrorTitle {
            get {
                return ResourceManager.GetString("CalibrationErrorTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Facteur d&apos;étalonnage.
        /// </summary>
        public static string CalibrationFactor {
            get {
                return ResourceManager.GetString("CalibrationFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Dernier étalonnage effectué le.
        /// </summary>
        public static string CalibrationLastCompletedOnLabel {
            get {
                return ResourceManager.GetString("CalibrationLastCompletedOnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Points d&apos;étalonnage.
        /// </summary>
        public static string CalibrationPoints {
            get {
                return ResourceManager.GetString("CalibrationPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le nouveau point d&apos;étalonnage ne peut pas être le même que l&apos;étalonneage précédent..
        /// </summary>
        public static string CalibrationPointSameAsPrevious {
            get {
                return ResourceManager.GetString("CalibrationPointSameAsPrevious", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Résultats de l&apos;étalonnage.
        /// </summary>
        public static string CalibrationResultsLabel {
            get {
                return ResourceManager.GetString("CalibrationResultsLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible d&apos;ouvrir le fichier..
        /// </summary>
        public static string CannotOpenFile {
            get {
                return ResourceManager.GetString("CannotOpenFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date d&apos;expiration de la capacitégi.
        /// </summary>
        public static string CapExpirationDateLabel {
            get {
                return ResourceManager.GetString("CapExpirationDateLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Contactez Telnotro pour
        ///obtenir un CAP valide pour 
        ///  télécharger des fichiers.
        /// </summary>
        public static string CapExpiredWarning {
            get {
                return ResourceManager.GetString("CapExpiredWarning", resourceCulture);
            }
        }
    }
}
