/*
 * Maps values of many enumeration types to fixed English display strings. Every Description
 * overload follows one shape: set r to "Unknown", let a switch on the value overwrite r when a
 * case label matches, then return r. The overloads read and write no fields and call nothing else,
 * so calls need no set order and leave nothing behind. The compiler picks the overload from the
 * argument's static enum type, so a value held as an int or object must be cast to the right enum
 * first.
 */
using System;

namespace MiviNor.Enumerations.User
{
    /// <summary>
    /// Contains static functions that translate enumeration values into user-friendly descriptions.
    /// </summary>
    public static class EnumDescription
    {

        /// <summary>
        /// 1: Translates the <see cref="AgreementType"/> value into a user-friendly <see cref="String"/> type description.
        /// </summary>
        public static String Description(AgreementType enumeration)
        {
            // Any value without a case, including an integer cast to the enum that has no named
            // member, falls through and returns "Unknown". No exception is thrown.
            String r = "Unknown";
            // The switch compares the enum's underlying number with each case label. C# forbids
            // one non-empty case from running on into the next, so every case in this class ends
            // in break, and deleting one is a compile error rather than a silent merge. Two labels
            // with the same numeric value are also rejected at compile time, so every listed
            // member needs its own number.
            switch (enumeration)
            {
                // Undefined gets its own text so a caller can tell a named but unset value from
                // one that has no case: AgreementType.Undefined gives "Undefined", while a number
                // cast to AgreementType that matches neither label keeps the starting "Unknown".
                case AgreementType.Undefined:
                    r = "Undefined";
                    break;
                // With only two labels here, this overload has three possible results:
                // "Undefined", this license text, or "Unknown". The text is far longer than the
                // member name, so a narrow column or button that shows it must allow for wrapping
                // or truncation.
                case AgreementType.MachineModels3D:
                    r = "License Agreement for 3D Machine Models";
                    break;
            }
            /* enum switch */
            return r;
        }
        /// <summary>
        /// 1: Translates the <see cref="McTaskType"/> value into a user-friendly <see cref="String"/> type description.
        /// </summary>
        public static String Description(McTaskType enumeration)
        {
            // Task types added to the enum without a case here show as "Unknown" rather than
            // failing.
            String r = "Unknown";
            // A value that matches no case leaves r at its starting value, because there is no
            // default section and nothing else runs. For example, if two members are combined with
            // a bitwise OR and the combined number equals no label, the result is "Unknown".
            switch (enumeration)
            {
                case McTaskType.Undefined:
                    r = "Undefined";
                    break;
                // Most task texts are the member name split at its capital letters, so JobReport
                // gives "Job Report" and ExportMachines gives "Export Machines". The table is
                // written by hand and not computed from the name, so renaming a member leaves its
                // text as it was.
                case McTaskType.JobReport:
                    r = "Job Report";
                    break;
                // MyToolsReport keeps "MyTools" as one word, the same spelling the ToolLibraryType
                // overload returns for MyTools, so the two texts read alike when shown side by
                // side.
                case McTaskType.MyToolsReport:
                    r = "MyTools Report";
                    break;
                case McTaskType.ExportJob:
                    r = "Export Job";
                    break;
                // Three export cases differ only in scope: library tool assemblies, job tool
                // assemblies, and a single tool assembly. The switch tells them apart by value
                // alone, so texts that share most of their words never clash.
                case McTaskType.ExportLibraryToolAssemblies:
                    r = "Export Library Tool Assemblies";
                    break;
                case McTaskType.ExportJobToolAssemblies:
                    r = "Export Job Tool Assemblies";
                    break;
                case McTaskType.ExportToolAssembly:
                    r = "Export Tool Assembly";
                    break;
                case McTaskType.ExportMachines:
                    r = "Export Machines";
                    break;



            }
            /* enum switch */
            return r;
        }
        /// <summary>
        /// 1: Translates the <see cref="McTaskStatus"/> value into a user-friendly <see cref="String"/> type description.
        /// </summary>
        public static String Description(McTaskStatus enumeration)
        {
            // The returned texts mix short labels and sentences. Queued gives "Queued", while
            // Zombie gives a sentence ending in a period, so code that builds a message around the
            // description, such as "Status: " plus the text, should expect a trailing period on
            // some values.
            String r = "Unknown";
            switch (enumeration)
            {
                case McTaskStatus.Undefined:
                    r = "Undefined";
                    break;
                // The method sees only the one value passed in and keeps nothing between calls, so
                // it cannot report how a task moved from Created to Queued or how long it stayed
                // in either state.
                case McTaskStatus.Created:
                    r = "Created";
                    break;
                // This status text is a full sentence, unlike the one-word statuses, so callers
                // should not expect a short label.
                case McTaskStatus.SkippedQueue:
                    r = "Job was not queued because a similar job for the same user is already queued.";
                    break;
                case McTaskStatus.Queued:
                    r = "Queued";
                    break;
                // Running and RunningStatusUpdate are distinct values with distinct texts.
                // Matching is exact, so a status-update value does not land in the Running case
                // and shows its own longer text.
                case McTaskStatus.Running:
                    r = "Running";
                    break;
                // The text marks this status as meant only for log records.
                case McTaskStatus.RunningStatusUpdate:
                    r = "Received a Status update while Running (McTaskLog only)";
                    break;
                // The Completed text adds a second word, so comparing the description with the
                // member name "Completed" fails. Compare McTaskStatus values and use this text
                // only for display.
                case McTaskStatus.Completed:
                    r = "Completed Sucessfully";
                    break;
                // Failed, Zombie and Cancelled all end a task without success, yet no word appears
                // in all three texts. Code that groups these outcomes must do so on the enum
                // values, not by searching the strings.
                case McTaskStatus.Failed:
                    r = "Failed";
                    break;
                case McTaskStatus.Zombie:
                    r = "The job was running but never completed.";
                    break;
                // This is another status the text marks as meant only for log records.
                case McTaskStatus.UserDownloaded:
                    r = "The job result was downloaded by the user (McTaskLog only).";
                    break;
                // The Cancelled text mentions the user, but the method takes no user or task
                // argument, so it cannot say which user or job. Callers that need those details
                // must add them around the returned string.
                case McTaskStatus.Cancelled:
                    r = "The job was cancelled by the user.";
                    break;
                // The text marks this status as meant only for log records as well.
                case McTaskStatus.Dismissed:
                    r = "The user dismissed the task (McTaskLogOnly).";
                    break;

            }
            /* enum switch */
            return r;
        }
        /// <summary>
        /// 1: Translates the <see cref="ClientInterface"/> value into a user-friendly <see cref="String"/> type description.
        /// </summary>
        public static String Description(ClientInterface enumeration)
        {
            // Every ClientInterface text is the member name exactly, so ThirdParty gives
            // "ThirdParty" with no space, unlike the McTaskType texts, which split words apart.
            String r = "Unknown";
            switch (enumeration)
            {
                case ClientInterface.Undefined:
                    r = "Undefined";
                    break;
                case ClientInterface.Desktop:
                    r = "Desktop";
                    break;
                // Web here belongs to ClientInterface and is separate from
                // ClientAppPrivateLabel.WebClient further down; the two enums go to different
                // overloads, and a value of one type never selects a case in the other's switch.
                case ClientInterface.Web:
                    r = "Web";
                    break;
                case ClientInterface.Accounts:
                    r = "Accounts";
                    break;
                case ClientInterface.ThirdParty:
                    r = "ThirdParty";
                    break;

            }
            /* enum switch */
            return r;
        }
        /// <summary>
        /// 1: Translates the <see cref="Country"/> value into a user-friendly <see cref="String"/> type description.
        /// </summary>
        public static String Description(Country enumeration)
        {
            // This switch has no Undefined case, so a default or zero Country value returns
            // "Unknown" unless the enum maps zero to a listed member.
            String r = "Unknown";
            // Case order has no effect on which text comes back: the compiler matches by value, so
            // a new country can be placed anywhere in this list without changing the others.
            switch (enumeration)
            {
                case Country.Andorra:
                    r = "Andorra";
                    break;
                case Country.UnitedArabEmirates:
                    r = "United Arab Emirates";
                    break;
                case Country.Afghanistan:
                    r = "Afghanistan";
                    break;
                case Country.AntiguaAndBarbuda:
                    r = "Antigua and Barbuda";
                    break;
                case Country.Anguilla:
                    r = "Anguilla";
                    break;
                case Country.Albania:
                    r = "Albania";
                    break;
                case Country.Armenia:
                    r = "Armenia";
                    break;
                // Netherlands Antilles has a case alongside the separate Curaçao, Sint Maarten and
                // "Bonaire, Saint Eustatius and Saba" entries further down, so a stored value for
                // any of these gets a name.
                case Country.NetherlandsAntilles:
                    r = "Netherlands Antilles";
                    break;
                case Country.Angola:
                    r = "Angola";
                    break;
                // Besides states, the list holds places such as Antarctica, Bouvet Island and
                // French Southern Territories, so a selection list built from these texts includes
                // places that are not countries.
                case Country.Antarctica:
                    r = "Antarctica";
                    break;
                case Country.Argentina:
                    r = "Argentina";
                    break;
                case Country.AmericanSamoa:
                    r = "American Samoa";
                    break;
                case Country.Austria:
                    r = "Austria";
                    break;
                case Country.Australia:
                    r = "Australia";
                    break;
                case Country.Aruba:
                    r = "Aruba";
                    break;
                // The member names drop accented letters, so the displayed text, not the name,
                // carries characters such as "Å", "é", "ô" and "ç". Output paths must keep Unicode
                // intact.
                case Country.LandIslands:
                    r = "Åland Islands";
                    break;
                case Country.Azerbaijan:
                    r = "Azerbaijan";
                    break;
                // Where a member name joins words with "And", the text lowers it:
                // BosniaAndHerzegovina gives "Bosnia and Herzegovina". An ordinal sort of the
                // texts and a sort of the member names can therefore order such entries
                // differently.
                case Country.BosniaAndHerzegovina:
                    r = "Bosnia and Herzegovina";
                    break;
                case Country.Barbados:
                    r = "Barbados";
                    break;
                case Country.Bangladesh:
                    r = "Bangladesh";
                    break;
                case Country.Belgium:
                    r = "Belgium";
                    break;
                case Country.BurkinaFaso:
                    r = "Burkina Faso";
                    break;
                case Country.Bulgaria:
                    r = "Bulgaria";
                    break;
                case Country.Bahrain:
                    r = "Bahrain";
                    break;
                case Country.Burundi:
                    r = "Burundi";
                    break;
                case Country.Benin:
                    r = "Benin";
                    break;
                case Country.SaintBarthLemy:
                    r = "Saint Barthélemy";
                    break;
                case Country.Bermuda:
                    r = "Bermuda";
                    break;
                case Country.BruneiDarussalam:
                    r = "Brunei Darussalam";
                    break;
                case Country.Bolivia:
                    r = "Bolivia";
                    break;
                // This text has a comma without an inverted article, so splitting it on commas
                // gives two parts, and a caller writing descriptions to comma-separated output
                // must quote the field.
                case Country.BonaireSaintEustatiusAndSaba:
                    r = "Bonaire, Saint Eustatius and Saba";
                    break;
                case Country.Brazil:
                    r = "Brazil";
                    break;
                // Names with an inverted article use a "Name, The" form so that lists sorted by
                // description group them under the main word.
                case Country.BahamasThe:
                    r = "Bahamas, The";
                    break;
                case Country.Bhutan:
                    r = "Bhutan";
                    break;
                case Country.BouvetIsland:
                    r = "Bouvet Island";
                    break;
                case Country.Botswana:
                    r = "Botswana";
                    break;
                case Country.Belarus:
                    r = "Belarus";
                    break;
                case Country.Belize:
                    r = "Belize";
                    break;
                case Country.Canada:
                    r = "Canada";
                    break;
                // The parentheses appear in the text but not in the member name:
                // CocosKeelingIslands gives "Cocos (Keeling) Islands". Recovering a member from
                // its display text therefore takes more than removing spaces.
                case Country.CocosKeelingIslands:
                    r = "Cocos (Keeling) Islands";
                    break;
                // With the inverted form, a sort of these texts puts "Congo" first and this entry
                // straight after it, since "Congo" is a prefix of "Congo, The Democratic Republic
                // of the".
                case Country.CongoTheDemocraticRepublicOfThe:
                    r = "Congo, The Democratic Republic of the";
                    break;
                case Country.CentralAfricanRepublic:
                    r = "Central African Republic";
                    break;
                case Country.Congo:
                    r = "Congo";
                    break;
                case Country.Switzerland:
                    r = "Switzerland";
                    break;
                // The text holds an apostrophe, as do "Lao People's Democratic Republic" here and
                // the Tonga currency text, so code that places these strings inside quoted SQL,
                // script or markup must escape them.
                case Country.CTeDIvoire:
                    r = "Côte d'Ivoire";
                    break;
                case Country.CookIslands:
                    r = "Cook Islands";
                    break;
                case Country.Chile:
                    r = "Chile";
                    break;
                case Country.Cameroon:
                    r = "Cameroon";
                    break;
                case Country.China:
                    r = "China";
                    break;
                case Country.Colombia:
                    r = "Colombia";
                    break;
                case Country.CostaRica:
                    r = "Costa Rica";
                    break;
                case Country.CapeVerde:
                    r = "Cape Verde";
                    break;
                case Country.CuraAo:
                    r = "Curaçao";
                    break;
                case Country.ChristmasIsland:
                    r = "Christmas Island";
                    break;
                case Country.Cyprus:
                    r = "Cyprus";
                    break;
                case Country.CzechRepublic:
                    r = "Czech Republic";
                    break;
                case Country.Germany:
                    r = "Germany";
                    break;
                case Country.Djibouti:
                    r = "Djibouti";
                    break;
                case Country.Denmark:
                    r = "Denmark";
                    break;
                case Country.Dominica:
                    r = "Dominica";
                    break;
                case Country.DominicanRepublic:
                    r = "Dominican Republic";
                    break;
                case Country.Algeria:
                    r = "Algeria";
                    break;
                case Country.Ecuador:
                    r = "Ecuador";
                    break;
                case Country.Estonia:
                    r = "Estonia";
                    break;
                case Country.Egypt:
                    r = "Egypt";
                    break;
                case Country.WesternSahara:
                    r = "Western Sahara";
                    break;
                case Country.Eritrea:
                    r = "Eritrea";
                    break;
                case Country.Spain:
                    r = "Spain";
                    break;
                case Country.Ethiopia:
                    r = "Ethiopia";
                    break;
                case Country.Finland:
                    r = "Finland";
                    break;
                case Country.Fiji:
                    r = "Fiji";
                    break;
                // The alternate name stays in parentheses, and the currency overload repeats the
                // same "Falkland Islands (Malvinas)" wording before "Pound", so for this place the
                // country and currency texts start identically.
                case Country.FalklandIslandsMalvinas:
                    r = "Falkland Islands (Malvinas)";
                    break;
                // The qualifier follows the main name after a comma, so "Micronesia, Federated
                // States of" sorts with the M entries rather than under F.
                case Country.MicronesiaFederatedStatesOf:
                    r = "Micronesia, Federated States of";
                    break;
                case Country.FaroeIslands:
                    r = "Faroe Islands";
                    break;
                case Country.France:
                    r = "France";
                    break;
                case Country.Gabon:
                    r = "Gabon";
                    break;
                case Country.UnitedKingdom:
                    r = "United Kingdom";
                    break;
                case Country.Grenada:
                    r = "Grenada";
                    break;
                case Country.Georgia:
                    r = "Georgia";
                    break;
                case Country.FrenchGuiana:
                    r = "French Guiana";
                    break;
                case Country.Guernsey:
                    r = "Guernsey";
                    break;
                case Country.Ghana:
                    r = "Ghana";
                    break;
                case Country.Gibraltar:
                    r = "Gibraltar";
                    break;
                case Country.Greenland:
                    r = "Greenland";
                    break;
                // GambiaThe works like BahamasThe: the trailing "The" in the member name becomes
                // ", The" in the text. The currency overload drops the article and gives "Gambia
                // Dalasi" and "Bahamas Dollar".
                case Country.GambiaThe:
                    r = "Gambia, The";
                    break;
                case Country.Guinea:
                    r = "Guinea";
                    break;
                case Country.Guadeloupe:
                    r = "Guadeloupe";
                    break;
                case Country.EquatorialGuinea:
                    r = "Equatorial Guinea";
                    break;
                case Country.Greece:
                    r = "Greece";
                    break;
                case Country.SouthGeorgiaAndTheSouthSandwichIslands:
                    r = "South Georgia and the South Sandwich Islands";
                    break;
                case Country.Guatemala:
                    r = "Guatemala";
                    break;
                case Country.Guam:
                    r = "Guam";
                    break;
                // The hyphen in "Guinea-Bissau" has no counterpart in the member name
                // GuineaBissau; the same holds for TimorLeste, which gives "Timor-Leste".
                case Country.GuineaBissau:
                    r = "Guinea-Bissau";
                    break;
                case Country.Guyana:
                    r = "Guyana";
                    break;
                case Country.HongKong:
                    r = "Hong Kong";
                    break;
                case Country.HeardIslandAndMcDonaldIslands:
                    r = "Heard Island and McDonald Islands";
                    break;
                case Country.Honduras:
                    r = "Honduras";
                    break;
                case Country.Croatia:
                    r = "Croatia";
                    break;
                case Country.Haiti:
                    r = "Haiti";
                    break;
                case Country.Hungary:
                    r = "Hungary";
                    break;
                case Country.Indonesia:
                    r = "Indonesia";
                    break;
                case Country.Ireland:
                    r = "Ireland";
                    break;
                case Country.Israel:
                    r = "Israel";
                    break;
                // "Isle of Man" keeps a lowercase "of", and the currency overload puts the same
                // words before "Pound", so for this place the country and currency texts begin
                // alike.
                case Country.IsleOfMan:
                    r = "Isle of Man";
                    break;
                case Country.India:
                    r = "India";
                    break;
                case Country.BritishIndianOceanTerritory:
                    r = "British Indian Ocean Territory";
                    break;
                case Country.Iraq:
                    r = "Iraq";
                    break;
                case Country.Iceland:
                    r = "Iceland";
                    break;
                case Country.Italy:
                    r = "Italy";
                    break;
                case Country.Jersey:
                    r = "Jersey";
                    break;
                case Country.Jamaica:
                    r = "Jamaica";
                    break;
                case Country.Jordan:
                    r = "Jordan";
                    break;
                case Country.Japan:
                    r = "Japan";
                    break;
                case Country.Kenya:
                    r = "Kenya";
                    break;
                case Country.Kyrgyzstan:
                    r = "Kyrgyzstan";
                    break;
                case Country.Cambodia:
                    r = "Cambodia";
                    break;
                case Country.Kiribati:
                    r = "Kiribati";
                    break;
                case Country.Comoros:
                    r = "Comoros";
                    break;
                case Country.SaintKittsAndNevis:
                    r = "Saint Kitts and Nevis";
                    break;
                // Country gives "Korea, Republic of" while the currency overload gives "Korea
                // (South) Won" and "Korea (North) Won", so pairing a currency with a country by
                // comparing text fails for Korea.
                case Country.KoreaRepublicOf:
                    r = "Korea, Republic of";
                    break;
                case Country.Kuwait:
                    r = "Kuwait";
                    break;
                case Country.CaymanIslands:
                    r = "Cayman Islands";
                    break;
                case Country.Kazakhstan:
                    r = "Kazakhstan";
                    break;
                // The apostrophe in "People's" has no counterpart in the member name, where the
                // possessive shows only as a capital S; the currency overload calls the same place
                // "Laos".
                case Country.LaoPeopleSDemocraticRepublic:
                    r = "Lao People's Democratic Republic";
                    break;
                case Country.Lebanon:
                    r = "Lebanon";
                    break;
                case Country.SaintLucia:
                    r = "Saint Lucia";
                    break;
                case Country.Liechtenstein:
                    r = "Liechtenstein";
                    break;
                case Country.SriLanka:
                    r = "Sri Lanka";
                    break;
                case Country.Liberia:
                    r = "Liberia";
                    break;
                case Country.Lesotho:
                    r = "Lesotho";
                    break;
                case Country.Lithuania:
                    r = "Lithuania";
                    break;
                case Country.Luxembourg:
                    r = "Luxembourg";
                    break;
                case Country.Latvia:
                    r = "Latvia";
                    break;
                case Country.Libya:
                    r = "Libya";
                    break;
                case Country.Morocco:
                    r = "Morocco";
                    break;
                case Country.Monaco:
                    r = "Monaco";
                    break;
                case Country.MoldovaRepublicOf:
                    r = "Moldova, Republic of";
                    break;
                case Country.Montenegro:
                    r = "Montenegro";
                    break;
                case Country.SaintMartin:
                    r = "Saint Martin";
                    break;
                case Country.Madagascar:
                    r = "Madagascar";
                    break;
                case Country.MarshallIslands:
                    r = "Marshall Islands";
                    break;
                case Country.MacedoniaTheFormerYugoslavRepublicOf:
                    r = "Macedonia, The Former Yugoslav Republic of";
                    break;
                case Country.Mali:
                    r = "Mali";
                    break;
                case Country.Myanmar:
                    r = "Myanmar";
                    break;
                case Country.Mongolia:
                    r = "Mongolia";
                    break;
                // Country gives "Macao" while the currency overload gives "Macau Pataca", and
                // "Vietnam" here against "Viet Nam Dong" there, so the same place is spelled
                // differently across the two overloads.
                case Country.Macao:
                    r = "Macao";
                    break;
                case Country.NorthernMarianaIslands:
                    r = "Northern Mariana Islands";
                    break;
                case Country.Martinique:
                    r = "Martinique";
                    break;
                case Country.Mauritania:
                    r = "Mauritania";
                    break;
                case Country.Montserrat:
                    r = "Montserrat";
                    break;
                case Country.Malta:
                    r = "Malta";
                    break;
                case Country.Mauritius:
                    r = "Mauritius";
                    break;
                case Country.Maldives:
                    r = "Maldives";
                    break;
                case Country.Malawi:
                    r = "Malawi";
                    break;
                case Country.Mexico:
                    r = "Mexico";
                    break;
                case Country.Malaysia:
                    r = "Malaysia";
                    break;
                case Country.Mozambique:
                    r = "Mozambique";
                    break;
                case Country.Namibia:
                    r = "Namibia";
                    break;
                case Country.NewCaledonia:
                    r = "New Caledonia";
                    break;
                case Country.Niger:
                    r = "Niger";
                    break;
                case Country.NorfolkIsland:
                    r = "Norfolk Island";
                    break;
                case Country.Nigeria:
                    r = "Nigeria";
                    break;
                case Country.Nicaragua:
                    r = "Nicaragua";
                    break;
                case Country.Netherlands:
                    r = "Netherlands";
                    break;
                case Country.Norway:
                    r = "Norway";
                    break;
                case Country.Nepal:
                    r = "Nepal";
                    break;
                case Country.Nauru:
                    r = "Nauru";
                    break;
                case Country.Niue:
                    r = "Niue";
                    break;
                case Country.NewZealand:
                    r = "New Zealand";
                    break;
                case Country.Oman:
                    r = "Oman";
                    break;
                case Country.Panama:
                    r = "Panama";
                    break;
                case Country.Peru:
                    r = "Peru";
                    break;
                case Country.FrenchPolynesia:
                    r = "French Polynesia";
                    break;
                case Country.PapuaNewGuinea:
                    r = "Papua New Guinea";
                    break;
                case Country.Philippines:
                    r = "Philippines";
                    break;
                case Country.Pakistan:
                    r = "Pakistan";
                    break;
                case Country.Poland:
                    r = "Poland";
                    break;
                case Country.SaintPierreAndMiquelon:
                    r = "Saint Pierre and Miquelon";
                    break;
                case Country.Pitcairn:
                    r = "Pitcairn";
                    break;
                case Country.PuertoRico:
                    r = "Puerto Rico";
                    break;
                case Country.PalestinianTerritories:
                    r = "Palestinian Territories";
                    break;
                case Country.Portugal:
                    r = "Portugal";
                    break;
                case Country.Palau:
                    r = "Palau";
                    break;
                case Country.Paraguay:
                    r = "Paraguay";
                    break;
                case Country.Qatar:
                    r = "Qatar";
                    break;
                case Country.RUnion:
                    r = "Réunion";
                    break;
                case Country.Romania:
                    r = "Romania";
                    break;
                case Country.Serbia:
                    r = "Serbia";
                    break;
                case Country.RussianFederation:
                    r = "Russian Federation";
                    break;
                case Country.Rwanda:
                    r = "Rwanda";
                    break;
                case Country.SaudiArabia:
                    r = "Saudi Arabia";
                    break;
                case Country.SolomonIslands:
                    r = "Solomon Islands";
                    break;
                case Country.Seychelles:
                    r = "Seychelles";
                    break;
                case Country.Sweden:
                    r = "Sweden";
                    break;
                case Country.Singapore:
                    r = "Singapore";
                    break;
                // This entry uses commas to separate listed places rather than to invert an
                // article: "Saint Helena, Ascension and Tristan da Cunha", with "da" in lower case
                // though the member name capitalizes it.
                case Country.SaintHelenaAscensionAndTristanDaCunha:
                    r = "Saint Helena, Ascension and Tristan da Cunha";
                    break;
                case Country.Slovenia:
                    r = "Slovenia";
                    break;
                case Country.SvalbardAndJanMayen:
                    r = "Svalbard and Jan Mayen";
                    break;
                case Country.Slovakia:
                    r = "Slovakia";
                    break;
                case Country.SierraLeone:
                    r = "Sierra Leone";
                    break;
                case Country.SanMarino:
                    r = "San Marino";
                    break;
                case Country.Senegal:
                    r = "Senegal";
                    break;
                case Country.Somalia:
                    r = "Somalia";
                    break;
                case Country.Suriname:
                    r = "Suriname";
                    break;
                // Country gives "Sao Tome and Principe" without accents, while the currency
                // overload for STD gives "São Tomé and Príncipe Dobra" with them, so an
                // accent-sensitive comparison treats the two as different names.
                case Country.SaoTomeAndPrincipe:
                    r = "Sao Tome and Principe";
                    break;
                case Country.ElSalvador:
                    r = "El Salvador";
                    break;
                case Country.SintMaarten:
                    r = "Sint Maarten";
                    break;
                case Country.Swaziland:
                    r = "Swaziland";
                    break;
                case Country.TurksAndCaicosIslands:
                    r = "Turks and Caicos Islands";
                    break;
                case Country.Chad:
                    r = "Chad";
                    break;
                case Country.FrenchSouthernTerritories:
                    r = "French Southern Territories";
                    break;
                case Country.Togo:
                    r = "Togo";
                    break;
                case Country.Thailand:
                    r = "Thailand";
                    break;
                case Country.Tajikistan:
                    r = "Tajikistan";
                    break;
                case Country.Tokelau:
                    r = "Tokelau";
                    break;
                case Country.TimorLeste:
                    r = "Timor-Leste";
                    break;
                case Country.Turkmenistan:
                    r = "Turkmenistan";
                    break;
                case Country.Tunisia:
                    r = "Tunisia";
                    break;
                case Country.Tonga:
                    r = "Tonga";
                    break;
                case Country.Turkey:
                    r = "Turkey";
                    break;
                case Country.TrinidadAndTobago:
                    r = "Trinidad and Tobago";
                    break;
                case Country.Tuvalu:
                    r = "Tuvalu";
                    break;
                case Country.Taiwan:
                    r = "Taiwan";
                    break;
                case Country.TanzaniaUnitedRepublicOf:
                    r = "Tanzania, United Republic of";
                    break;
                case Country.Ukraine:
                    r = "Ukraine";
                    break;
                case Country.Uganda:
                    r = "Uganda";
                    break;
                case Country.UnitedStatesMinorOutlyingIslands:
                    r = "United States Minor Outlying Islands";
                    break;
                case Country.UnitedStates:
                    r = "United States";
                    break;
                case Country.Uruguay:
                    r = "Uruguay";
                    break;
                case Country.Uzbekistan:
                    r = "Uzbekistan";
                    break;
                case Country.HolySee:
                    r = "Holy See";
                    break;
                case Country.SaintVincentAndTheGrenadines:
                    r = "Saint Vincent and the Grenadines";
                    break;
                case Country.Venezuela:
                    r = "Venezuela";
                    break;
                // The two Virgin Islands entries share the prefix "Virgin Islands, " and differ
                // only after the comma, so a sorted list shows them together. The U.S. text holds
                // periods, which matters to code that treats a period as a sentence end or an
                // extension separator.
                case Country.VirginIslandsBritish:
                    r = "Virgin Islands, British";
                    break;
                case Country.VirginIslandsUS:
                    r = "Virgin Islands, U.S.";
                    break;
                case Country.Vietnam:
                    r = "Vietnam";
                    break;
                case Country.Vanuatu:
                    r = "Vanuatu";
                    break;
                case Country.WallisAndFutuna:
                    r = "Wallis and Futuna";
                    break;
                case Country.Samoa:
                    r = "Samoa";
                    break;
                case Country.Kosovo:
                    r = "Kosovo";
                    break;
                case Country.Yemen:
                    r = "Yemen";
                    break;
                case Country.Mayotte:
                    r = "Mayotte";
                    break;
                case Country.SouthAfrica:
                    r = "South Africa";
                    break;
                case Country.Zambia:
                    r = "Zambia";
                    break;
                // Zimbabwe is the last country case. Once a case assigns r, break jumps out to the
                // return, so r is set at most once per call and that one assignment is the result.
                case Country.Zimbabwe:
                    r = "Zimbabwe";
                    break;

            }
            /* enum switch */
            return r;
        }
        /// <summary>
        /// 1: Translates the <see cref="CurrencyType"/> value into a user-friendly <see cref="String"/> type description.
        /// </summary>
        public static String Description(CurrencyType enumeration)
        {
            // Currency descriptions are keyed by three-letter codes. The text pairs a country or
            // region name with the unit name.
            String r = "Unknown";
            // Most currency texts read as place then unit: CurrencyType.JPY gives "Japan Yen" and
            // CHF gives "Switzerland Franc". The place words are typed here by hand and do not
            // come from the Country overload's texts.
            switch (enumeration)
            {
                case CurrencyType.Undefined:
                    r = "Undefined";
                    break;
                // Cases are sorted by currency code from AED to ZWD, which only aids reading; the
                // switch matches by value, so order has no effect on the result.
                case CurrencyType.AED:
                    r = "United Arab Emirates Dirham";
                    break;
                case CurrencyType.AFN:
                    r = "Afghanistan Afghani";
                    break;
                case CurrencyType.ALL:
                    r = "Albania Lek";
                    break;
                case CurrencyType.AMD:
                    r = "Armenia Dram";
                    break;
                case CurrencyType.ANG:
                    r = "Netherlands Antilles Guilder";
                    break;
                case CurrencyType.AOA:
                    r = "Angola Kwanza";
                    break;
                case CurrencyType.ARS:
                    r = "Argentina Peso";
                    break;
                case CurrencyType.AUD:
                    r = "Australia Dollar";
                    break;
                case CurrencyType.AWG:
                    r = "Aruba Guilder";
                    break;
                // Some units take more than one word, such as "New Manat" here and "New Leu" for
                // RON, so taking only the last word of a text as the unit drops part of the name.
                case CurrencyType.AZN:
                    r = "Azerbaijan New Manat";
                    break;
                case CurrencyType.BAM:
                    r = "Bosnia and Herzegovina Convertible Marka";
                    break;
                case CurrencyType.BBD:
                    r = "Barbados Dollar";
                    break;
                case CurrencyType.BDT:
                    r = "Bangladesh Taka";
                    break;
                case CurrencyType.BGN:
                    r = "Bulgaria Lev";
                    break;
                case CurrencyType.BHD:
                    r = "Bahrain Dinar";
                    break;
                case CurrencyType.BIF:
                    r = "Burundi Franc";
                    break;
                case CurrencyType.BMD:
                    r = "Bermuda Dollar";
                    break;
                case CurrencyType.BND:
                    r = "Brunei Darussalam Dollar";
                    break;
                // This text has an accented letter, like the STD, XAF, XOF and XPF texts below, so
                // output that does not carry Unicode will garble these currency names.
                case CurrencyType.BOB:
                    r = "Bolivia Bolíviano";
                    break;
                case CurrencyType.BRL:
                    r = "Brazil Real";
                    break;
                case CurrencyType.BSD:
                    r = "Bahamas Dollar";
                    break;
                case CurrencyType.BTN:
                    r = "Bhutan Ngultrum";
                    break;
                case CurrencyType.BWP:
                    r = "Botswana Pula";
                    break;
                case CurrencyType.BYR:
                    r = "Belarus Ruble";
                    break;
                case CurrencyType.BZD:
                    r = "Belize Dollar";
                    break;
                case CurrencyType.CAD:
                    r = "Canada Dollar";
                    break;
                // CDF uses a slash form, "Congo/Kinshasa Franc", while Country gives "Congo, The
                // Democratic Republic of the", so matching currency to country by text fails here
                // as well.
                case CurrencyType.CDF:
                    r = "Congo/Kinshasa Franc";
                    break;
                case CurrencyType.CHF:
                    r = "Switzerland Franc";
                    break;
                case CurrencyType.CLP:
                    r = "Chile Peso";
                    break;
                case CurrencyType.CNY:
                    r = "China Yuan Renminbi";
                    break;
                case CurrencyType.COP:
                    r = "Colombia Peso";
                    break;
                case CurrencyType.CRC:
                    r = "Costa Rica Colon";
                    break;
                // CUC and CUP belong to the same place and differ only by the word "Convertible",
                // so the whole text, not just the place name, is needed to tell them apart in a
                // list.
                case CurrencyType.CUC:
                    r = "Cuba Convertible Peso";
                    break;
                case CurrencyType.CUP:
                    r = "Cuba Peso";
                    break;
                case CurrencyType.CVE:
                    r = "Cape Verde Escudo";
                    break;
                case CurrencyType.CZK:
                    r = "Czech Republic Koruna";
                    break;
                case CurrencyType.DJF:
                    r = "Djibouti Franc";
                    break;
                case CurrencyType.DKK:
                    r = "Denmark Krone";
                    break;
                case CurrencyType.DOP:
                    r = "Dominican Republic Peso";
                    break;
                case CurrencyType.DZD:
                    r = "Algeria Dinar";
                    break;
                case CurrencyType.EGP:
                    r = "Egypt Pound";
                    break;
                case CurrencyType.ERN:
                    r = "Eritrea Nakfa";
                    break;
                case CurrencyType.ETB:
                    r = "Ethiopia Birr";
                    break;
                // EUR breaks the place-then-unit form: its text names a group of member countries
                // and holds no unit word, so code that treats the last word as the unit gets
                // "Countries".
                case CurrencyType.EUR:
                    r = "Euro Member Countries";
                    break;
                case CurrencyType.FJD:
                    r = "Fiji Dollar";
                    break;
                case CurrencyType.FKP:
                    r = "Falkland Islands (Malvinas) Pound";
                    break;
                case CurrencyType.GBP:
                    r = "United Kingdom Pound";
                    break;
                case CurrencyType.GEL:
                    r = "Georgia Lari";
                    break;
                // Many texts end in "Pound", such as GGP, IMP, JEP, GBP and EGP, so the unit word
                // alone does not identify a currency; the code value is the only reliable key.
                case CurrencyType.GGP:
                    r = "Guernsey Pound";
                    break;
                case CurrencyType.GHS:
                    r = "Ghana Cedi";
                    break;
                case CurrencyType.GIP:
                    r = "Gibraltar Pound";
                    break;
                case CurrencyType.GMD:
                    r = "Gambia Dalasi";
                    break;
                case CurrencyType.GNF:
                    r = "Guinea Franc";
                    break;
                case CurrencyType.GTQ:
                    r = "Guatemala Quetzal";
                    break;
                case CurrencyType.GYD:
                    r = "Guyana Dollar";
                    break;
                case CurrencyType.HKD:
                    r = "Hong Kong Dollar";
                    break;
                case CurrencyType.HNL:
                    r = "Honduras Lempira";
                    break;
                case CurrencyType.HRK:
                    r = "Croatia Kuna";
                    break;
                case CurrencyType.HTG:
                    r = "Haiti Gourde";
                    break;
                case CurrencyType.HUF:
                    r = "Hungary Forint";
                    break;
                case CurrencyType.IDR:
                    r = "Indonesia Rupiah";
                    break;
                case CurrencyType.ILS:
                    r = "Israel Shekel";
                    break;
                case CurrencyType.IMP:
                    r = "Isle of Man Pound";
                    break;
                case CurrencyType.INR:
                    r = "India Rupee";
                    break;
                case CurrencyType.IQD:
                    r = "Iraq Dinar";
                    break;
                case CurrencyType.IRR:
                    r = "Iran Rial";
                    break;
                case CurrencyType.ISK:
                    r = "Iceland Krona";
                    break;
                case CurrencyType.JEP:
                    r = "Jersey Pound";
                    break;
                case CurrencyType.JMD:
                    r = "Jamaica Dollar";
                    break;
                case CurrencyType.JOD:
                    r = "Jordan Dinar";
                    break;
                case CurrencyType.JPY:
                    r = "Japan Yen";
                    break;
                case CurrencyType.KES:
                    r = "Kenya Shilling";
                    break;
                case CurrencyType.KGS:
                    r = "Kyrgyzstan Som";
                    break;
                case CurrencyType.KHR:
                    r = "Cambodia Riel";
                    break;
                case CurrencyType.KMF:
                    r = "Comoros Franc";
                    break;
                // KPW and KRW put the telling word in parentheses, "Korea (North) Won" and "Korea
                // (South) Won", so code that strips parenthesized parts would make the two texts
                // identical.
                case CurrencyType.KPW:
                    r = "Korea (North) Won";
                    break;
                case CurrencyType.KRW:
                    r = "Korea (South) Won";
                    break;
                case CurrencyType.KWD:
                    r = "Kuwait Dinar";
                    break;
                case CurrencyType.KYD:
                    r = "Cayman Islands Dollar";
                    break;
                case CurrencyType.KZT:
                    r = "Kazakhstan Tenge";
                    break;
                case CurrencyType.LAK:
                    r = "Laos Kip";
                    break;
                case CurrencyType.LBP:
                    r = "Lebanon Pound";
                    break;
                case CurrencyType.LKR:
                    r = "Sri Lanka Rupee";
                    break;
                case CurrencyType.LRD:
                    r = "Liberia Dollar";
                    break;
                case CurrencyType.LSL:
                    r = "Lesotho Loti";
                    break;
                case CurrencyType.LYD:
                    r = "Libya Dinar";
                    break;
                case CurrencyType.MAD:
                    r = "Morocco Dirham";
                    break;
                case CurrencyType.MDL:
                    r = "Moldova Leu";
                    break;
                case CurrencyType.MGA:
                    r = "Madagascar Ariary";
                    break;
                case CurrencyType.MKD:
                    r = "Macedonia Denar";
                    break;
                // Some place names carry an alternate form in parentheses, as in "Myanmar (Burma)
                // Kyat" and "Maldives (Maldive Islands) Rufiyaa", so the place part is not always
                // one word before the unit.
                case CurrencyType.MMK:
                    r = "Myanmar (Burma) Kyat";
                    break;
                case CurrencyType.MNT:
                    r = "Mongolia Tughrik";
                    break;
                case CurrencyType.MOP:
                    r = "Macau Pataca";
                    break;
                case CurrencyType.MRO:
                    r = "Mauritania Ouguiya";
                    break;
                case CurrencyType.MUR:
                    r = "Mauritius Rupee";
                    break;
                case CurrencyType.MVR:
                    r = "Maldives (Maldive Islands) Rufiyaa";
                    break;
                case CurrencyType.MWK:
                    r = "Malawi Kwacha";
                    break;
                case CurrencyType.MXN:
                    r = "Mexico Peso";
                    break;
                case CurrencyType.MYR:
                    r = "Malaysia Ringgit";
                    break;
                case CurrencyType.MZN:
                    r = "Mozambique Metical";
                    break;
                case CurrencyType.NAD:
                    r = "Namibia Dollar";
                    break;
                case CurrencyType.NGN:
                    r = "Nigeria Naira";
                    break;
                case CurrencyType.NIO:
                    r = "Nicaragua Cordoba";
                    break;
                case CurrencyType.NOK:
                    r = "Norway Krone";
                    break;
                case CurrencyType.NPR:
                    r = "Nepal Rupee";
                    break;
                case CurrencyType.NZD:
                    r = "New Zealand Dollar";
                    break;
                case CurrencyType.OMR:
                    r = "Oman Rial";
                    break;
                case CurrencyType.PAB:
                    r = "Panama Balboa";
                    break;
                case CurrencyType.PEN:
                    r = "Peru Sol";
                    break;
                case CurrencyType.PGK:
                    r = "Papua New Guinea Kina";
                    break;
                case CurrencyType.PHP:
                    r = "Philippines Peso";
                    break;
                case CurrencyType.PKR:
                    r = "Pakistan Rupee";
                    break;
                case CurrencyType.PLN:
                    r = "Poland Zloty";
                    break;
                case CurrencyType.PYG:
                    r = "Paraguay Guarani";
                    break;
                case CurrencyType.QAR:
                    r = "Qatar Riyal";
                    break;
                case CurrencyType.RON:
                    r = "Romania New Leu";
                    break;
                case CurrencyType.RSD:
                    r = "Serbia Dinar";
                    break;
                case CurrencyType.RUB:
                    r = "Russia Ruble";
                    break;
                case CurrencyType.RWF:
                    r = "Rwanda Franc";
                    break;
                case CurrencyType.SAR:
                    r = "Saudi Arabia Riyal";
                    break;
                case CurrencyType.SBD:
                    r = "Solomon Islands Dollar";
                    break;
                case CurrencyType.SCR:
                    r = "Seychelles Rupee";
                    break;
                case CurrencyType.SDG:
                    r = "Sudan Pound";
                    break;
                case CurrencyType.SEK:
                    r = "Sweden Krona";
                    break;
                case CurrencyType.SGD:
                    r = "Singapore Dollar";
                    break;
                case CurrencyType.SHP:
                    r = "Saint Helena Pound";
                    break;
                case CurrencyType.SLL:
                    r = "Sierra Leone Leone";
                    break;
                case CurrencyType.SOS:
                    r = "Somalia Shilling";
                    break;
                // SPL's place, like Iran, Cuba, Syria, Sudan and North Korea for other codes here,
                // has no case in the Country switch, so pairing currencies with countries by name
                // leaves these unmatched.
                case CurrencyType.SPL:
                    r = "Seborga Luigino";
                    break;
                case CurrencyType.SRD:
                    r = "Suriname Dollar";
                    break;
                case CurrencyType.STD:
                    r = "São Tomé and Príncipe Dobra";
                    break;
                case CurrencyType.SVC:
                    r = "El Salvador Colon";
                    break;
                case CurrencyType.SYP:
                    r = "Syria Pound";
                    break;
                case CurrencyType.SZL:
                    r = "Swaziland Lilangeni";
                    break;
                case CurrencyType.THB:
                    r = "Thailand Baht";
                    break;
                case CurrencyType.TJS:
                    r = "Tajikistan Somoni";
                    break;
                case CurrencyType.TMT:
                    r = "Turkmenistan Manat";
                    break;
                case CurrencyType.TND:
                    r = "Tunisia Dinar";
                    break;
                case CurrencyType.TOP:
                    r = "Tonga Pa'anga";
                    break;
                case CurrencyType.TRY:
                    r = "Turkey Lira";
                    break;
                case CurrencyType.TTD:
                    r = "Trinidad and Tobago Dollar";
                    break;
                case CurrencyType.TVD:
                    r = "Tuvalu Dollar";
                    break;
                case CurrencyType.TWD:
                    r = "Taiwan New Dollar";
                    break;
                case CurrencyType.TZS:
                    r = "Tanzania Shilling";
                    break;
                case CurrencyType.UAH:
                    r = "Ukraine Hryvnia";
                    break;
                case CurrencyType.UGX:
                    r = "Uganda Shilling";
                    break;
                case CurrencyType.USD:
                    r = "United States Dollar";
                    break;
                case CurrencyType.UYU:
                    r = "Uruguay Peso";
                    break;
                case CurrencyType.UZS:
                    r = "Uzbekistan Som";
                    break;
                case CurrencyType.VEF:
                    r = "Venezuela Bolivar";
                    break;
                case CurrencyType.VND:
                    r = "Viet Nam Dong";
                    break;
                case CurrencyType.VUV:
                    r = "Vanuatu Vatu";
                    break;
                case CurrencyType.WST:
                    r = "Samoa Tala";
                    break;
                case CurrencyType.XAF:
                    r = "Communauté Financière Africaine (BEAC) CFA Franc\u00A0BEAC";
                    break;
                case CurrencyType.XCD:
                    r = "East Caribbean Dollar";
                    break;
                // XDR names a reserve asset of an international body rather than a place, so it
                // has no Country counterpart and does not fit the place-then-unit form.
                case CurrencyType.XDR:
                    r = "International Monetary Fund (IMF) Special Drawing Rights";
                    break;
                // This description has no such non-breaking space. Code that splits or compares
                // these strings should not assume the same spacing across entries.
                case CurrencyType.XOF:
                    r = "Communauté Financière Africaine (BCEAO) Franc";
                    break;
                // XPF's text also has accented letters; like XAF and XOF it begins with a French
                // word starting with C, so sorting by text groups all three under C rather than
                // near their codes.
                case CurrencyType.XPF:
                    r = "Comptoirs Français du Pacifique (CFP) Franc";
                    break;
                case CurrencyType.YER:
                    r = "Yemen Rial";
                    break;
                case CurrencyType.ZAR:
                    r = "South Africa Rand";
                    break;
                case CurrencyType.ZMW:
                    r = "Zambia Kwacha";
                    break;
                // The method maps a code to a name and nothing more; it does no formatting of
                // amounts, symbols or decimal places for any currency.
                case CurrencyType.ZWD:
                    r = "Zimbabwe Dollar";
                    break;

            }
            /* enum switch */
            return r;
        }
        /// <summary>
        /// 1: Translates the <see cref="OrganizationRequestStatus"/> value into a user-friendly <see cref="String"/> type description.
        /// </summary>
        public static String Description(OrganizationRequestStatus enumeration)
        {
            // For this type every listed case returns its own member name, so Pending gives
            // "Pending"; only an unlisted value gives something else, "Unknown".
            String r = "Unknown";
            switch (enumeration)
            {
                case OrganizationRequestStatus.Undefined:
                    r = "Undefined";
                    break;
                case OrganizationRequestStatus.Accepted:
                    r = "Accepted";
                    break;
                case OrganizationRequestStatus.Rejected:
                    r = "Rejected";
                    break;
                // Pending is a real request state apart from Undefined, so displays can separate
                // an unset status, shown as "Undefined", from a request still awaiting a decision.
                case OrganizationRequestStatus.Pending:
                    r = "Pending";
                    break;

            }
            /* enum switch */
            return r;
        }
        /// <summary>
        /// 1: Translates the <see cref="AddressType"/> value into a user-friendly <see cref="String"/> type description.
        /// </summary>
        public static String Description(AddressType enumeration)
        {
            // Three address texts end with " address" but Organization does not: Billing gives
            // "Billing address" while Organization gives only "Organization", so a prompt such as
            // "Use " plus the text reads differently across values.
            String r = "Unknown";
            switch (enumeration)
            {
                case AddressType.Undefined:
                    r = "Undefined";
                    break;
                case AddressType.Shipping:
                    r = "Shipping address";
                    break;
                case AddressType.Billing:
                    r = "Billing address";
                    break;
                case AddressType.Primary:
                    r = "Primary address";
                    break;
                case AddressType.Organization:
                    r = "Organization";
                    break;

            }
            /* enum switch */
            return r;
        }
        /// <summary>
        /// 1: Translates the <see cref="ClientAppPrivateLabel"/> value into a user-friendly <see cref="String"/> type description.
        /// </summary>
        public static String Description(ClientAppPrivateLabel enumeration)
        {
            // The displayed label does not always match the member name in case or spelling, so
            // compare on the enum value and never on this text.
            String r = "Unknown";
            switch (enumeration)
            {
                case ClientAppPrivateLabel.Undefined:
                    r = "Undefined";
                    break;
                // The first label after Undefined returns text that shares no word with its member
                // name, one of several entries where a search for the member name in the output
                // finds nothing.
                case ClientAppPrivateLabel.RentaFen:
                    r = "MiviNor App";
                    break;
                case ClientAppPrivateLabel.RuleBuilder:
                    r = "RuleBuilder";
                    break;
                case ClientAppPrivateLabel.Jaldetia:
                    // Several labels return text in all capitals or with other capitalization than
                    // the member name, so a case-sensitive match between the member name and its
                    // description fails, and a case-insensitive one can still fail where spaces
                    // were added.
                    r = "JALDETIA";
                    break;
                case ClientAppPrivateLabel.JaldetiaIxrivik:
                    r = "JALDETIA Ixrivik";
                    break;
                case ClientAppPrivateLabel.JaldetiaDalnovel:
                    r = "JALDETIA DALNOVEL";
                    break;
                case ClientAppPrivateLabel.Melvirix:
                    r = "Melvirix";
                    break;
                case ClientAppPrivateLabel.ZenneLia:
                    r = "ZenneLia";
                    break;
                case ClientAppPrivateLabel.Talrodex:
                    r = "Talrodex";
                    break;
                case ClientAppPrivateLabel.Eldatix:
                    r = "Eldatix";
                    break;
                // Where the text equals the member name, as for Command, output alone cannot show
                // whether the label came from this method or from the enum's ToString(); both give
                // the same string.
                case ClientAppPrivateLabel.Command:
                    r = "Command";
                    break;
                case ClientAppPrivateLabel.JaldetiaOptimize:
                    r = "JaldetiaOptimize";
                    break;
                case ClientAppPrivateLabel.Zoller:
                    r = "Zoller";
                    break;
                case ClientAppPrivateLabel.JaldetiaMobile:
                    r = "JaldetiaMobile";
                    break;
                case ClientAppPrivateLabel.Raptor:
                    r = "Raptor";
                    break;
                // Test gives "For Testing" and SampleCaplForTesting below gives "Demo Client App
                // Private Label", so two testing-related members produce texts that share no word.
                case ClientAppPrivateLabel.Test:
                    r = "For Testing";
                    break;
                case ClientAppPrivateLabel.BigKaiser:
                    r = "Big Kaiser";
                    break;
                case ClientAppPrivateLabel.QuaroFen:
                    r = "QuaroFen";
                    break;
                case ClientAppPrivateLabel.Zalvivia:
                    r = "Zalvivia";
                    break;
                case ClientAppPrivateLabel.Ews:
                    r = "Ews";
                    break;
                case ClientAppPrivateLabel.Destiny:
                    r = "Destiny";
                    break;
                case ClientAppPrivateLabel.Valvilia:
                    r = "Valvilia";
                    break;
                case ClientAppPrivateLabel.Quavarix:
                    r = "Quavarix";
                    break;
                case ClientAppPrivateLabel.Fenvito:
                    r = "FENVITO";
                    break;
                case ClientAppPrivateLabel.Alviria:
                    r = "Alviria";
                    break;
                case ClientAppPrivateLabel.JaldetiaWebProductSelector:
                    r = "Jaldetia Web Product Selector";
                    break;
                case ClientAppPrivateLabel.SampleCaplForTesting:
                    r = "Demo Client App Private Label";
                    break;
                case ClientAppPrivateLabel.CyteTo:
                    r = "CyteTo";
                    break;
                // AccountsWebServer gives "Accounts Web Server" with spaces added, while WebClient
                // gives "WebClient" unchanged and RichWebClient gives "Rich Web Client"; spacing
                // is chosen case by case by hand.
                case ClientAppPrivateLabel.AccountsWebServer:
                    r = "Accounts Web Server";
                    break;
                case ClientAppPrivateLabel.MiviNorUtilityWebPages:
                    r = "MiviNor Utility WebPages";
                    break;
                case ClientAppPrivateLabel.DalnoVio:
                    r = "DalnoVio";
                    break;
                case ClientAppPrivateLabel.RedLine:
                    r = "RedLine";
                    break;
                case ClientAppPrivateLabel.BribeRix:
                    r = "BribeRix";
                    break;
                case ClientAppPrivateLabel.TalviVan:
                    r = "TalviVan";
                    break;
                case ClientAppPrivateLabel.CalteLor:
                    r = "CalteLor";
                    break;
                case ClientAppPrivateLabel.Garvarix:
                    r = "Garvarix";
                    break;
                case ClientAppPrivateLabel.IxbeLia:
                    r = "IxbeLia";
                    break;
                case ClientAppPrivateLabel.WebClient:
                    r = "WebClient";
                    break;
                case ClientAppPrivateLabel.Melrodex:
                    r = "Melrodex";
                    break;
                case ClientAppPrivateLabel.TapExtension:
                    r = "TapExtension";
                    break;
                case ClientAppPrivateLabel.ELVIFENAlbefen:
                    r = "ELVIFEN Albefen";
                    break;
                case ClientAppPrivateLabel.Miletix:
                    r = "Miletix";
                    break;
                case ClientAppPrivateLabel.Jaltalin:
                    r = "Jaltalin";
                    break;
                // The text adds spaces and a trailing "Session" that the member name lacks, so
                // neither exact nor space-stripped comparison links the output back to this
                // member.
                case ClientAppPrivateLabel.MiviNorServerBackground:
                    r = "MiviNor Server Background Session";
                    break;
                case ClientAppPrivateLabel.MiviNorManager:
                    r = "MiviNorManager";
                    break;
                case ClientAppPrivateLabel.MiviNorManagerLight:
                    r = "MiviNorManagerLight";
                    break;
                case ClientAppPrivateLabel.Meltazo:
                    r = "Meltazo";
                    break;
                case ClientAppPrivateLabel.Selratia:
                    r = "Selratia";
                    break;
                case ClientAppPrivateLabel.Solriria:
                    r = "Solriria";
                    break;
                case ClientAppPrivateLabel.MiviNorCommunity:
                    r = "MiviNorCommunity";
                    break;
                // This label adds a suffix after a colon, so a caller that splits labels on ':'
                // gets two parts here.
                case ClientAppPrivateLabel.Jalrovik:
                    r = "Jalrovik: SGS";
                    break;
                case ClientAppPrivateLabel.Caltelin:
                    r = "Caltelin";
                    break;
                case ClientAppPrivateLabel.Cyvinor:
                    r = "Cyvinor";
                    break;
                case ClientAppPrivateLabel.Allied:
                    r = "Allied Machine";
                    break;
                case ClientAppPrivateLabel.Privebex:
                    r = "Privebex";
                    break;
                case ClientAppPrivateLabel.Totem:
                    r = "Totem";
                    break;
                case ClientAppPrivateLabel.RichWebClient:
                    r = "Rich Web Client";
                    break;
                case ClientAppPrivateLabel.Selbeno:
                    r = "Selbeno";
                    break;
                case ClientAppPrivateLabel.ElrenorTool:
                    r = "ElrenorTool";
                    break;
                case ClientAppPrivateLabel.Pelvavel:
                    r = "Pelvavel";
                    break;
                case ClientAppPrivateLabel.Draviria:
                    r = "Draviria";
                    break;
                case ClientAppPrivateLabel.Soltezo:
                    r = "Soltezo";
                    break;
                case ClientAppPrivateLabel.Velrazo:
                    r = "Velrazo";
                    break;
                case ClientAppPrivateLabel.Braririo:
                    r = "Braririo";
                    break;
                case ClientAppPrivateLabel.NorvaVia:
                    r = "NorvaVia";
                    break;
                case ClientAppPrivateLabel.TalraRio:
                    r = "TalraRio";
                    break;
                // Here the text's words do not appear in the member name at all; for entries like
                // this only this table links the value to what users see.
                case ClientAppPrivateLabel.ZalteLio:
                    r = "Department of Defense";
                    break;
                case ClientAppPrivateLabel.Lanmetor:
                    r = "Lanmetor Automation Inc.";
                    break;
                case ClientAppPrivateLabel.ZenleVia:
                    r = "ZenleVia";
                    break;
                case ClientAppPrivateLabel.Cyrino:
                    r = "Cyrino";
                    break;
                case ClientAppPrivateLabel.BridaZo:
                    r = "3D Live";
                    break;
                // This text refers by name to a different member of this enum, whose own
                // description differs, so finding that word in the output does not mean that
                // member was passed in.
                case ClientAppPrivateLabel.McAppReleasedOnly:
                    r = "RentaFen Released Brands Only";
                    break;
                case ClientAppPrivateLabel.Kurt:
                    r = "Kurt";
                    break;
                case ClientAppPrivateLabel.McType:
                    r = "McType";
                    break;
                case ClientAppPrivateLabel.Pct:
                    r = "Precision Cutting Tools";
                    break;
                case ClientAppPrivateLabel.DmgMori:
                    r = "DMG MORI";
                    break;
                case ClientAppPrivateLabel.CrossBrand:
                    r = "CrossBrand";
                    break;
                case ClientAppPrivateLabel.YG1:
                    r = "YG-1";
                    break;
                case ClientAppPrivateLabel.GorillaMill:
                    r = "Gorllia Mill";
                    break;
                case ClientAppPrivateLabel.DormerPramet:
                    r = "Dormer Pramet";
                    break;

            }
            /* enum switch */
            return r;
        }
        /// <summary>
        /// 1: Translates the <see cref="NotificationType"/> value into a user-friendly <see cref="String"/> type description.
        /// </summary>
        public static String Description(NotificationType enumeration)
        {
            // Several notification texts repeat the identifier while others are sentences. The
            // text shown for a member may differ from its own name, so look the member up by
            // value.
            String r = "Unknown";
            switch (enumeration)
            {
                case NotificationType.Undefined:
                    r = "Undefined";
                    break;
                // The first five workgroup entries return their member names unchanged, so a
                // notification list shows joined words such as "WorkGroupUserLeft" with no spaces.
                case NotificationType.WorkGroupSharedItemLockExpired:
                    r = "WorkGroupSharedItemLockExpired";
                    break;
                case NotificationType.WorkGroupUserRemoved:
                    r = "WorkGroupUserRemoved";
                    break;
                case NotificationType.WorkGroupUserInvite:
                    r = "WorkGroupUserInvite";
                    break;
                case NotificationType.WorkGroupUserLeft:
                    r = "WorkGroupUserLeft";
                    break;
                case NotificationType.WorkGroupUserInviteDeclined:
                    r = "WorkGroupUserInviteDeclined";
                    break;
                // The string returned here is not the member's own name. Keep that in mind when
                // matching log text back to enum values.
                case NotificationType.WorkGroupUserAdded:
                    r = "WorkGroupUserInviteAccepted";
                    break;
                case NotificationType.WorkGroupUserSharedJob:
                    r = "WorkGroupUserSharedJob";
                    break;
                // CustomToolIsReady returns a sentence without the word "Ready", so a search of
                // the description for "Ready" misses it; base such checks on the enum value.
                case NotificationType.CustomToolIsReady:
                    r = "Custom Tool has been integrated";
                    break;
                case NotificationType.JobCopySent:
                    r = "JobCopySent";
                    break;
                case NotificationType.MachineCopySent:
                    r = "MachineCopySent";
                    break;
                case NotificationType.Welcome:
                    r = "Welcome to the MiviNor";
                    break;
                // WorkGroupUserSharedOrder returns a sentence, while the similar
                // WorkGroupUserSharedJob above returns its member name, so two related
                // notifications look quite different in one list.
                case NotificationType.WorkGroupUserSharedOrder:
                    r = "User shared an order with the workgroup";
                    break;
                case NotificationType.CartTransferred:
                    r = "Cart transferred to another user";
                    break;
                case NotificationType.SubscriptionUpdate:
                    r = "SubscriptionUpdate";
                    break;
                // OrganizationUserInvite returns its member name, like WorkGroupUserInvite; the
                // two texts differ only in their first word, so a display must show enough of each
                // string to tell them apart.
                case NotificationType.OrganizationUserInvite:
                    r = "OrganizationUserInvite";
                    break;

            }
            /* enum switch */
            return r;
        }
        /// <summary>
        /// 1: Translates the <see cref="InventorySystemType"/> value into a user-friendly <see cref="String"/> type description.
        /// </summary>
        public static String Description(InventorySystemType enumeration)
        {
            // Every non-Undefined case here ends its text with " inventory system", so a caller
            // that appends its own "system" wording would repeat the word; Undefined gives only
            // "Undefined".
            String r = "Unknown";
            switch (enumeration)
            {
                case InventorySystemType.Undefined:
                    r = "Undefined";
                    break;
                case InventorySystemType.ToolBoss:
                    r = "ToolBOSS inventory system";
                    break;
                case InventorySystemType.Matrix:
                    r = "MATRIX-TM inventory system";
                    break;
                case InventorySystemType.Mcdb:
                    r = "MiviNor DB inventory system";
                    break;

            }
            /* enum switch */
            return r;
        }
        /// <summary>
        /// 1: Translates the <see cref="PrivilegeGroupId"/> value into a user-friendly <see cref="String"/> type description.
        /// </summary>
        public static String Description(PrivilegeGroupId enumeration)
        {
            // A privilege group's text can name a narrower scope than its member name suggests, so
            // rely on the enum value for access decisions.
            String r = "Unknown";
            switch (enumeration)
            {
                case PrivilegeGroupId.Undefined:
                    r = "Undefined";
                    break;
                // UnregisteredUser and RegisteredUser return the same strings the UserType
                // overload returns for Unregistered and Registered, so a bare description does not
                // reveal which enum produced it.
                case PrivilegeGroupId.UnregisteredUser:
                    r = "Unregistered User";
                    break;
                case PrivilegeGroupId.RegisteredUser:
                    r = "Registered User";
                    break;
                case PrivilegeGroupId.ToolServicesKmt:
                    r = "ToolServices Ixrivik";
                    break;
                case PrivilegeGroupId.ToolServices:
                    r = "ToolServices (All Publishers)";
                    break;
                case PrivilegeGroupId.Developer:
                    r = "MiviNor Developer";
                    break;

            }
            /* enum switch */
            return r;
        }
        /// <summary>
        /// 1: Translates the <see cref="SessionVariableId"/> value into a user-friendly <see cref="String"/> type description.
        /// </summary>
        public static String Description(SessionVariableId enumeration)
        {
            // Most session variable texts equal the member name. The later entries give a sentence
            // instead, so the output cannot be parsed back into a member.
            String r = "Unknown";
            switch (enumeration)
            {
                case SessionVariableId.Undefined:
                    r = "Undefined";
                    break;
                // Counters such as CommitCount and ErrorCount are named only; the method receives
                // just the enum value, so its output is the variable's label and never its current
                // count.
                case SessionVariableId.CommitCount:
                    r = "CommitCount";
                    break;
                case SessionVariableId.RequestCount:
                    r = "RequestCount";
                    break;
                case SessionVariableId.ErrorCount:
                    r = "ErrorCount";
                    break;
                case SessionVariableId.EndedUtc:
                    r = "EndedUtc";
                    break;
                case SessionVariableId.ClientLogRecordCount:
                    r = "ClientLogRecordCount";
                    break;
                case SessionVariableId.MaxClientLogRecordCount:
                    r = "MaxClientLogRecordCount";
                    break;
                case SessionVariableId.DefaultUnits:
                    r = "DefaultUnits";
                    break;
                case SessionVariableId.DefaultPublisher:
                    r = "DefaultPublisher";
                    break;
                case SessionVariableId.DefaultBrand:
                    r = "DefaultBrand";
                    break;
                case SessionVariableId.MachineAuthenticationLevel:
                    r = "MachineAuthenticationLevel";
                    break;
                case SessionVariableId.UserAuthenticationLevel:
                    r = "UserAuthenticationLevel";
                    break;
                case SessionVariableId.MachineId:
                    r = "MachineId";
                    break;
                case SessionVariableId.UserId:
                    r = "UserId";
                    break;
                case SessionVariableId.RuleDatabaseSourceOverride:
                    r = "RuleDatabaseSourceOverride";
                    break;
                // The token entries also return only the variable's name; the method receives no
                // token, so its output holds just the label text.
                case SessionVariableId.ECommerceSessionToken:
                    r = "ECommerceSessionToken";
                    break;
                case SessionVariableId.ECommerceSessionTokenLastUsedUtc:
                    r = "ECommerceSessionTokenLastUsedUtc";
                    break;
                case SessionVariableId.ECommerceSessionIsInternalAccount:
                    r = "ECommerceSessionIsInternalAccount";
                    break;
                case SessionVariableId.UserType:
                    r = "UserType";
                    break;
                case SessionVariableId.DefaultLanguage:
                    r = "DefaultLanguage";
                    break;
                // This sentence refers to the original session, but the method has no session
                // argument, so the text cannot identify which session performed the impersonation.
                case SessionVariableId.ImpersonatedBySessionId:
                    r = "Original SessionId that performed the Impersonation.";
                    break;
                case SessionVariableId.SubscriptionId:
                    r = "The current SubscriptionId";
                    break;
                // UserAgent's text names the HTTP header with its usual hyphen, "User-Agent
                // Header"; MachineAttribute.BrowserUserAgentHeader and SearchBot below mention the
                // same header in their own wording.
                case SessionVariableId.UserAgent:
                    r = "User-Agent Header";
                    break;
                case SessionVariableId.EndReason:
                    r = "Reason for Ending the Session";
                    break;
                case SessionVariableId.SessionFlags:
                    r = "Session Attribute/State Flags";
                    break;
                // OrganizationId and Brands come after the sentence-style entries yet return bare
                // names again, so whether a text is a name or a sentence does not follow its
                // position in the list.
                case SessionVariableId.OrganizationId:
                    r = "OrganizationId";
                    break;
                case SessionVariableId.Brands:
                    r = "Brands";
                    break;
                case SessionVariableId.SearchBot:
                    r = "Search Bot Name from User-Agent";
                    break;

            }
            /* enum switch */
            return r;
        }
        /// <summary>
        /// 1: Translates the <see cref="ToolLibraryType"/> value into a user-friendly <see cref="String"/> type description.
        /// </summary>
        public static String Description(ToolLibraryType enumeration)
        {
            // Both non-Undefined texts are the member names unchanged: MyTools gives "MyTools" and
            // MyWorkholdings gives "MyWorkholdings".
            String r = "Unknown";
            switch (enumeration)
            {
                case ToolLibraryType.Undefined:
                    r = "Undefined";
                    break;
                case ToolLibraryType.MyTools:
                    r = "MyTools";
                    break;
                case ToolLibraryType.MyWorkholdings:
                    r = "MyWorkholdings";
                    break;

            }
            /* enum switch */
            return r;
        }
        /// <summary>
        /// 1: Translates the <see cref="UserCustomToolConfigMode"/> value into a user-friendly <see cref="String"/> type description.
        /// </summary>
        public static String Description(UserCustomToolConfigMode enumeration)
        {
            // FromScratch gives "From Scratch", but BasedOnExistingTool gives "Based on existing
            // tool item", which adds the word "item" not found in the member name.
            String r = "Unknown";
            switch (enumeration)
            {
                case UserCustomToolConfigMode.Undefined:
                    r = "Undefined";
                    break;
                case UserCustomToolConfigMode.FromScratch:
                    r = "From Scratch";
                    break;
                case UserCustomToolConfigMode.BasedOnExistingTool:
                    r = "Based on existing tool item";
                    break;

            }
            /* enum switch */
            return r;
        }
        /// <summary>
        /// 1: Translates the <see cref="UserCustomToolType"/> value into a user-friendly <see cref="String"/> type description.
        /// </summary>
        public static String Description(UserCustomToolType enumeration)
        {
            // Three tool types get readable text, and the other seven listed members return their
            // upper-case member names unchanged, so one display can show both "Solid End Mill" and
            // raw names such as "CSREAMER".
            String r = "Unknown";
            switch (enumeration)
            {
                case UserCustomToolType.Undefined:
                    r = "Undefined";
                    break;
                case UserCustomToolType.CSENDMILL:
                    r = "Solid End Mill";
                    break;
                case UserCustomToolType.CSSCDRILL:
                    r = "Solid Carbide Drill";
                    break;
                case UserCustomToolType.CSINSGROOVE:
                    r = "Groove Cutoff Insert";
                    break;
                case UserCustomToolType.CSREAMER:
                    r = "CSREAMER";
                    break;
                case UserCustomToolType.CSCARTRIDGE:
                    r = "CSCARTRIDGE";
                    break;
                case UserCustomToolType.CSLATHEEXT:
                    r = "CSLATHEEXT";
                    break;
                case UserCustomToolType.CSLATHEINT:
                    r = "CSLATHEINT";
                    break;
                case UserCustomToolType.CSTNGROOVE:
                    r = "CSTNGROOVE";
                    break;
                case UserCustomToolType.CSTNTHREAD:
                    r = "CSTNTHREAD";
                    break;
                case UserCustomToolType.CSMODINS:
                    r = "CSMODINS";
                    break;
            }
            /* enum switch */
            return r;
        }
        /// <summary>
        /// 1: Translates the <see cref="UserType"/> value into a user-friendly <see cref="String"/> type description.
        /// </summary>
        public static String Description(UserType enumeration)
        {
            // Texts give registration state, then lifetime, then "Test User":
            // RegisteredTemporaryTest gives "Registered Temporary Test User". The search-bot entry
            // ends with "SearchBot" instead of "User".
            String r = "Unknown";
            switch (enumeration)
            {
                case UserType.Undefined:
                    r = "Undefined";
                    break;
                case UserType.Unregistered:
                    r = "Unregistered User";
                    break;
                case UserType.Registered:
                    r = "Registered User";
                    break;
                case UserType.UnregisteredTemporaryTest:
                    r = "Unregistered Temporary Test User";
                    break;
                case UserType.RegisteredTemporaryTest:
                    r = "Registered Temporary Test User";
                    break;
                case UserType.UnregisteredPermanentTest:
                    r = "Unregistered Permanent Test User";
                    break;
                case UserType.RegisteredPermanentTest:
                    r = "Registered Permanent Test User";
                    break;
                case UserType.UnregisteredPermanentSearchBot:
                    r = "Unregistered Permanent SearchBot";
                    break;

            }
            /* enum switch */
            return r;
        }
        /// <summary>
        /// 1: Translates the <see cref="PrivilegeCategoryId"/> value into a user-friendly <see cref="String"/> type description.
        /// </summary>
        public static String Description(PrivilegeCategoryId enumeration)
        {
            // UserStatistics returns "UserStatistics" as one word here, while
            // PrivilegeId.UserStatistics returns "User Statistics" with a space, so the same
            // member name maps to different text in the two overloads.
            String r = "Unknown";
            switch (enumeration)
            {
                case PrivilegeCategoryId.Undefined:
                    r = "Undefined";
                    break;
                // ToolingVendor and Admin give the same strings as the like-named PrivilegeId
                // members, so printed output cannot tell a category from a privilege.
                case PrivilegeCategoryId.ToolingVendor:
                    r = "Tooling Vendor";
                    break;
                case PrivilegeCategoryId.Publishing:
                    r = "Publishing";
                    break;
                // CloudConsumer becomes "Cloud Consuming Application", a text that adds a word the
                // member name does not contain.
                case PrivilegeCategoryId.CloudConsumer:
                    r = "Cloud Consuming Application";
                    break;
                case PrivilegeCategoryId.Admin:
                    r = "Admin";
                    break;
                case PrivilegeCategoryId.UserStatistics:
                    r = "UserStatistics";
                    break;

            }
            /* enum switch */
            return r;
        }
        /// <summary>
        /// 1: Translates the <see cref="PrivilegeId"/> value into a user-friendly <see cref="String"/> type description.
        /// </summary>
        public static String Description(PrivilegeId enumeration)
        {
            // Privileges that begin with Capl pair one-to-one with a client app label in text
            // only. No code here links the two enums.
            String r = "Unknown";
            switch (enumeration)
            {
                case PrivilegeId.Undefined:
                    r = "Undefined";
                    break;
                // None has its own text, so a value of None shows "None (Meta Privilege)" rather
                // than "Unknown" or "Undefined", and the three outcomes stay distinct.
                case PrivilegeId.None:
                    r = "None (Meta Privilege)";
                    break;
                case PrivilegeId.PrivilegeAdjuster:
                    r = "Privilege Adjuster";
                    break;
                case PrivilegeId.Impersonate:
                    r = "Impersonate an End User";
                    break;
                case PrivilegeId.ToolingVendor:
                    r = "Tooling Vendor";
                    break;
                // PrivilegeAdjusterHigherLevel is a separate value from PrivilegeAdjuster with its
                // own longer text; the method neither compares nor ranks privileges, it only names
                // them.
                case PrivilegeId.PrivilegeAdjusterHigherLevel:
                    r = "Privilege Adjuster for Higher Level Privileges";
                    break;
                case PrivilegeId.PublisherReportDownload:
                    r = "Download Publisher Reports";
                    break;
                case PrivilegeId.CaplProductManager:
                    r = "Application for use by Product Managers";
                    break;
                // The report-service privileges return "Consume " followed by the service name, as
                // IToolSvc below does; the IReportSvc text then adds a further sentence after two
                // spaces.
                case PrivilegeId.IUserReportSvc:
                    r = "Consume IUserReportSvc";
                    break;
                case PrivilegeId.IInternalReportSvc:
                    r = "Consume IInternalReportSvc";
                    break;
                case PrivilegeId.IReportSvc:
                    r = "Consume IReportSvc.  These are for 3rd parties.";
                    break;
                // This text lists three areas separated by slashes, "MyWorkshop/Tools/Jobs", so
                // code that treats a slash as a path separator would split it apart.
                case PrivilegeId.MyWorkshop:
                    r = "MyWorkshop/Tools/Jobs";
                    break;
                case PrivilegeId.Advisor:
                    r = "Tool Assembly Advisor";
                    break;
                case PrivilegeId.Cart:
                    r = "Cart Management";
                    break;
                case PrivilegeId.Availability:
                    r = "Publisher Tool Availability";
                    break;
                case PrivilegeId.DownloadModel:
                    r = "Download Models";
                    break;
                case PrivilegeId.AssemblyConfiguration:
                    r = "AssemblyConfiguration";
                    break;
                case PrivilegeId.Collaboration:
                    r = "User Collaboration";
                    break;
                case PrivilegeId.UserProfile:
                    r = "User Profile Settings";
                    break;
                case PrivilegeId.PublisherUpload:
                    r = "Publisher Upload";
                    break;
                case PrivilegeId.IToolSvc:
                    r = "Consume IToolSvc";
                    break;
                case PrivilegeId.Admin:
                    r = "Admin";
                    break;
                case PrivilegeId.BaseServices:
                    r = "Base Services";
                    break;
                // This text describes generating and sending daily reports, but the method only
                // returns the description; nothing here generates or sends anything.
                case PrivilegeId.DailyJALDETIAReports:
                    r = "Generate and send daily JALDETIA user activity reports";
                    break;
                case PrivilegeId.UserStatistics:
                    r = "User Statistics";
                    break;
                // From here most Capl entries return "ClientAppPrivateLabel for " followed by the
                // part of the member name after "Capl": CaplTest gives "ClientAppPrivateLabel for
                // Test".
                case PrivilegeId.CaplBigKaiser:
                    r = "ClientAppPrivateLabel for BigKaiser";
                    break;
                case PrivilegeId.CaplCommand:
                    r = "ClientAppPrivateLabel for Command";
                    break;
                case PrivilegeId.CaplDestiny:
                    r = "ClientAppPrivateLabel for Destiny";
                    break;
                case PrivilegeId.CaplEws:
                    r = "ClientAppPrivateLabel for Ews";
                    break;
                case PrivilegeId.CaplQuaroFen:
                    r = "ClientAppPrivateLabel for QuaroFen";
                    break;
                case PrivilegeId.CaplFenvito:
                    r = "ClientAppPrivateLabel for Fenvito";
                    break;
                case PrivilegeId.CaplQuavarix:
                    r = "ClientAppPrivateLabel for Quavarix";
                    break;
                case PrivilegeId.CaplTalrodex:
                    r = "ClientAppPrivateLabel for Talrodex";
                    break;
                case PrivilegeId.CaplRentaFen:
                    r = "ClientAppPrivateLabel for RentaFen";
                    break;
                case PrivilegeId.CaplMelvirix:
                    r = "ClientAppPrivateLabel for Melvirix";
                    break;
                case PrivilegeId.CaplJaldetia:
                    r = "ClientAppPrivateLabel for Jaldetia";
                    break;
                case PrivilegeId.CaplJaldetiaIxrivik:
                    r = "ClientAppPrivateLabel for JaldetiaIxrivik";
                    break;
                case PrivilegeId.CaplJaldetiaMobile:
                    r = "ClientAppPrivateLabel for JaldetiaMobile";
                    break;
                case PrivilegeId.CaplJaldetiaOptimize:
                    r = "ClientAppPrivateLabel for JaldetiaOptimize";
                    break;
                case PrivilegeId.CaplJaldetiaWebProductSelector:
                    r = "ClientAppPrivateLabel for JaldetiaWebProductSelector";
                    break;
                case PrivilegeId.CaplJaldetiaDalnovel:
                    r = "ClientAppPrivateLabel for JaldetiaDalnovel";
                    break;
                case PrivilegeId.CaplZenneLia:
                    r = "ClientAppPrivateLabel for ZenneLia";
                    break;
                case PrivilegeId.CaplRaptor:
                    r = "ClientAppPrivateLabel for Raptor";
                    break;
                case PrivilegeId.CaplRuleBuilder:
                    r = "ClientAppPrivateLabel for RuleBuilder";
                    break;
                // Stripping the leading "Capl" gives "SampleCaplForTesting", which matches that
                // ClientAppPrivateLabel member's name, even though that label's own description is
                // "Demo Client App Private Label".
                case PrivilegeId.CaplSampleCaplForTesting:
                    r = "ClientAppPrivateLabel for SampleCaplForTesting";
                    break;
                case PrivilegeId.CaplEldatix:
                    r = "ClientAppPrivateLabel for Eldatix";
                    break;
                case PrivilegeId.CaplValvilia:
                    r = "ClientAppPrivateLabel for Valvilia";
                    break;
                case PrivilegeId.CaplTest:
                    r = "ClientAppPrivateLabel for Test";
                    break;
                case PrivilegeId.CaplZalvivia:
                    r = "ClientAppPrivateLabel for Zalvivia";
                    break;
                case PrivilegeId.CaplAlviria:
                    r = "ClientAppPrivateLabel for Alviria";
                    break;
                case PrivilegeId.CaplZoller:
                    r = "ClientAppPrivateLabel for Zoller";
                    break;
                case PrivilegeId.CaplMcAppReleasedOnly:
                    r = "ClientAppPrivatelLabel for McAppReleasedOnly";
                    break;
                case PrivilegeId.CaplTalviVan:
                    r = "ClientAppPrivateLabel for TalviVan";
                    break;
                case PrivilegeId.CaplAccountsWebServer:
                    r = "ClientAppPrivateLabel for AccountsWebServer";
                    break;
                // CustomerSupportAdmin sits among the Capl entries but is not one; position in
                // this list carries no grouping, since the switch matches by value.
                case PrivilegeId.CustomerSupportAdmin:
                    r = "Customer Support Administrator";
                    break;
                // This entry and the community one below do not begin with "ClientAppPrivateLabel
                // for ", so code that strips that prefix to find a label name gets nothing usable
                // from them.
                case PrivilegeId.CaplMiviNorUtilityWebPages:
                    r = "Access the Utility ASP.NET web server pages";
                    break;
                case PrivilegeId.CaplMiviNorCommunity:
                    r = "Capl For MiviNorCommunity Website";
                    break;
                // ECommerceAdmin, Admin and CustomerSupportAdmin are separate values whose texts
                // all contain "Admin", so any check of what a privilege grants must use the value,
                // not a text search.
                case PrivilegeId.ECommerceAdmin:
                    r = "ECommerce Admin";
                    break;

            }
            /* enum switch */
            return r;
        }
        /// <summary>
        /// 1: Translates the <see cref="PreferenceType"/> value into a user-friendly <see cref="String"/> type description.
        /// </summary>
        public static String Description(PreferenceType enumeration)
        {
            // Like Country, this switch has no Undefined case. Any value without a listed case
            // yields "Unknown".
            String r = "Unknown";
            switch (enumeration)
            {
                case PreferenceType.BaseUnit:
                    r = "Unit used throughout TS (I or M)";
                    break;
                // The text records the expected range of the stored weight, 0.0 to 1.0. For
                // example, 0.25 gives this factor a quarter of full weight.
                case PreferenceType.RankingListPriceWeight:
                    r = "Ranking - List Price weight (0.0 - 1.0)";
                    break;
                // This weight carries the same 0.0 to 1.0 range in its text as the list price
                // weight; nothing here enforces that range, since the method returns text only.
                case PreferenceType.RankingMRRWeight:
                    r = "Ranking - Machine Removal Rate weight (0.0 - 1.0)";
                    break;
                case PreferenceType.FilterUnit:
                    r = "Unit used exclusively by the TS filter (I of M)";
                    break;
                // The text names only the process that uses this preference and says nothing about
                // what value it holds.
                case PreferenceType.LastUsedExportJobSettingsId:
                    r = "Used by export job process";
                    break;
            }
            /* enum switch */
            return r;
        }
        /// <summary>
        /// 1: Translates the <see cref="MachineAttribute"/> value into a user-friendly <see cref="String"/> type description.
        /// </summary>
        public static String Description(MachineAttribute enumeration)
        {
            // The entries for machine attributes describe identifying data gathered from the
            // client machine. The text only names the attribute and holds no value.
            String r = "Unknown";
            switch (enumeration)
            {
                case MachineAttribute.Undefined:
                    r = "Undefined";
                    break;
                case MachineAttribute.ComputerModel:
                    r = "ComputerModel";
                    break;
                // HddVolumeSerial and HddVolumeSerialNonWmi are separate values whose texts differ
                // only by the suffix, and the two MacAddress entries differ only by a digit, so
                // displays must show each whole string.
                case MachineAttribute.HddVolumeSerial:
                    r = "HddVolumeSerial";
                    break;
                case MachineAttribute.HddSerial:
                    r = "HddSerial";
                    break;
                case MachineAttribute.HddVolumeSerialNonWmi:
                    r = "HddVolumeSerialNonWmi";
                    break;
                case MachineAttribute.CpuId:
                    r = "CpuId";
                    break;
                case MachineAttribute.MemoryCapacity:
                    r = "MemoryCapacity";
                    break;
                case MachineAttribute.VideoControllerDescription:
                    r = "VideoControllerDescription";
                    break;
                case MachineAttribute.MotherboardId:
                    r = "MotherboardId";
                    break;
                case MachineAttribute.MacAddress0NonWmi:
                    r = "MacAddress0NonWmi";
                    break;
                case MachineAttribute.MacAddress1NonWmi:
                    r = "MacAddress1NonWmi";
                    break;
                // The returned text carries a "Hash" word that the member name lacks, so the text
                // and the name differ.
                case MachineAttribute.WindowsProductIdNonWmi:
                    r = "WindowsProductIdHashNonWmi";
                    break;
                case MachineAttribute.OperatingSystem:
                    r = "OperatingSystem";
                    break;
                // BrowserUserAgentHeader is the only machine attribute here whose text is a
                // sentence; the others return their member names, apart from the hash wording
                // above.
                case MachineAttribute.BrowserUserAgentHeader:
                    r = "The User-Agent Header supplied by the browser";
                    break;
            }
            /* enum switch */
            return r;
        }
        /// <summary>
        /// 1: Translates the <see cref="WorkgroupActivityType"/> value into a user-friendly <see cref="String"/> type description.
        /// </summary>
        public static String Description(WorkgroupActivityType enumeration)
        {
            String r = "Unknown";
            switch (enumeration)
            {
                case WorkgroupActivityType.Undefined:
                    r = "Undefined";
                    break;
                // EmailSendWorkgroupInvite's text ends with a period while LeaveWorkgroup's does
                // not, so the two activity texts differ in punctuation when listed together.
                case WorkgroupActivityType.EmailSendWorkgroupInvite:
                    r = "Send an invitation to join a workgroup using email.";
                    break;
                case WorkgroupActivityType.LeaveWorkgroup:
                    r = "Leave a workgroup";
                    break;

            }
            /* enum switch */
            return r;
        }
        /// <summary>
        /// 1: Translates the <see cref="WorkgroupUserStatus"/> value into a user-friendly <see cref="String"/> type description.
        /// </summary>
        public static String Description(WorkgroupUserStatus enumeration)
        {
            // These texts spell out group membership. Pending means the user is not yet in the
            // group, and Inactive means the user is not treated as in it.
            String r = "Unknown";
            switch (enumeration)
            {
                // Undefined gives "Undefined" rather than a membership sentence, so an unset
                // status is shown as neither in nor out of the group.
                case WorkgroupUserStatus.Undefined:
                    r = "Undefined";
                    break;
                case WorkgroupUserStatus.Active:
                    r = "User is currently in the group";
                    break;
                case WorkgroupUserStatus.Pending:
                    r = "User is not currently in the group but an invitation is pending";
                    break;
                case WorkgroupUserStatus.Inactive:
                    r = "User is not considered being in the group";
                    break;

            }
            /* enum switch */
            return r;
        }

    }

}
