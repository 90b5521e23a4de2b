/*
 * Builds the query string for a web configurator of a custom tool, and can also hand the whole
 * request to a data provider. The constructor stores the base tool data, sets two fixed URL
 * fragments and fills a placeholder table with the construction date, a language code and the
 * number separators. GetCustomToolWebUrl first fills the characteristic/value pairs through the
 * overridable GetVcParamToDefaultValue. ConstructWebUrl then appends one indexed block per pair
 * between the two fragments and substitutes the placeholders. Last, the base order number is
 * padded to 18 characters and written after its own placeholder.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MiviNor.Common;
using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.DataContractsInterface.CustomSolution;
using MiviNor.Enumerations;
using Enum = MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Shop;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using MiviNor.Interface.Provider;

namespace MiviNor.Data
{
    public class CatalogCustomToolRequest : CustomToolRequest, ICatalogCustomToolRequest
    {
        #region Constants 
        /// <summary>
        /// Fixed ends of the query string: ConstructWebUrl writes WebUrlStart, then the generated
        /// value blocks, then WebUrlEnd. Both are protected and assigned in this constructor, so a
        /// derived constructor, which runs afterwards, can replace them before any URL is built.
        /// </summary>
        protected string WebUrlStart;
        protected string WebUrlEnd;

        /// <summary>
        /// Characteristic name to value pairs, each turned into one VAL block. It stays null until
        /// GetVcParamToDefaultValue runs, and a fresh dictionary replaces it on every call.
        /// </summary>
        protected Dictionary<string, string> VcParmToDefaultValue;

        /// <summary>
        /// Not in the const keyword table, so ConstructWebUrl leaves this parameter empty and only
        /// GetCustomToolWebUrl fills it. %5B and %5D are percent-encoded square brackets.
        /// </summary>
        private const string BaseOrderNumberPlaceHolder = "CONTEXT-VALUE%5B25%5D=";
        /// <summary>
        /// Each placeholder ends in '=' and matches an empty parameter in WebUrlStart. Replacing
        /// the placeholder with itself plus a value fills that parameter and keeps its name.
        /// </summary>
        private const string KbDatePlaceHolder = "kbDate=";
        private const string LanguagePlaceHolder = "language=";
        private const string DecimalSeparatorPlaceHolder = "DECIMAL_SEPARATOR=";
        private const string GroupSeparatorPlaceHolder = "GROUPING_SEPARATOR=";
        private const string PricingDate = "pricingDate=";
        private const string ContextValue3 = "CONTEXT-VALUE%5B3%5D=";
        private const string ContextValue4 = "CONTEXT-VALUE%5B4%5D=";
        private const string ContextValue8 = "CONTEXT-VALUE%5B8%5D=";
        private const string ContextValue17 = "CONTEXT-VALUE%5B17%5D=";
        private const string ContextValue22 = "CONTEXT-VALUE%5B22%5D=";
        private const string ContextValue28 = "CONTEXT-VALUE%5B28%5D=";
        private const string ContextValue45 = "CONTEXT-VALUE%5B45%5D=";
        private const string ContextValue70 = "CONTEXT-VALUE%5B70%5D=";

        private const string EnglishLanuageTwoLetterName = "EN";

        /// <summary>
        /// Cultures whose lower-cased two-letter language name is in this list get EN in the URL
        /// instead of their own code.
        /// </summary>
        private static readonly List<string> __languagesReplacedByEn = new List<string>
                                                                {"ru", "ko", "zh", "ja"};

        #endregion

        #region Fields 

        /// <summary>
        /// Maps each placeholder to its replacement text and is filled once by
        /// CreateConstKeywordList. Every value begins with its own key, so a replacement appends a
        /// value and removes nothing. No key is a substring of another, so the order in which
        /// ConstructWebUrl applies them does not change the result.
        /// </summary>
        private readonly Dictionary<string, string> _constKeywordDirectory = new Dictionary<string, string>(); 
        #endregion

        #region Properties 

        public long BaseToolObjectId { get; private set; }

        public string BaseToolOrderNumber { get; private set; }

        public long LeafParentNodeId { get; private set; }

        /// <summary>
        /// The only property with a public setter here; it is 0 when the constructor argument is
        /// omitted.
        /// </summary>
        public int Quantity { get; set; }

        #endregion
        #region Private methods

        /// <summary>
        /// Called once, from the constructor; a second call would throw, because Dictionary.Add
        /// rejects an existing key. The date and culture values are captured at construction, so a
        /// URL built on a later day still carries the construction date.
        /// </summary>
        private void CreateConstKeywordList()
        {
            // Invariant culture keeps the yyyyMMdd text independent of the user culture: eight
            // digits, four for the year and two each for month and day.
            var dateNowString = System.DateTime.Now.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);

            // The pricing date, kbDate and eight context values all receive the same date string.
            _constKeywordDirectory.Add(PricingDate, PricingDate + dateNowString);
            _constKeywordDirectory.Add(KbDatePlaceHolder, KbDatePlaceHolder + dateNowString);
            _constKeywordDirectory.Add(ContextValue3, ContextValue3 + dateNowString);
            _constKeywordDirectory.Add(ContextValue4, ContextValue4 + dateNowString);
            _constKeywordDirectory.Add(ContextValue8, ContextValue8 + dateNowString);
            _constKeywordDirectory.Add(ContextValue17, ContextValue17 + dateNowString);
            _constKeywordDirectory.Add(ContextValue22, ContextValue22 + dateNowString);
            _constKeywordDirectory.Add(ContextValue28, ContextValue28 + dateNowString);
            _constKeywordDirectory.Add(ContextValue45, ContextValue45 + dateNowString);
            _constKeywordDirectory.Add(ContextValue70, ContextValue70 + dateNowString);
            // Example: a resource culture of de gives language=DE, while ja gives language=EN.
            _constKeywordDirectory.Add(LanguagePlaceHolder, LanguagePlaceHolder + GetTwoLetterISOLanguageName());
            // The separators come from the resource culture, not the thread culture, and go in as
            // raw characters; a culture with a comma decimal separator gives DECIMAL_SEPARATOR=,.
            _constKeywordDirectory.Add(DecimalSeparatorPlaceHolder, DecimalSeparatorPlaceHolder + ClientLocalizableResources.Resource.Culture.NumberFormat.NumberDecimalSeparator);
            _constKeywordDirectory.Add(GroupSeparatorPlaceHolder, GroupSeparatorPlaceHolder + ClientLocalizableResources.Resource.Culture.NumberFormat.NumberGroupSeparator);    
        }

        private string GetTwoLetterISOLanguageName()
        {
            return __languagesReplacedByEn.Contains(ClientLocalizableResources.Resource.Culture.TwoLetterISOLanguageName.ToLower()) ? EnglishLanuageTwoLetterName : ClientLocalizableResources.Resource.Culture.TwoLetterISOLanguageName.ToUpper();
        }
        #endregion
        #region Ctors
        /// <summary>
        /// The optional arguments default to null and 0, so DataProvider must be set before
        /// CreateCustomToolRequest can run on a request built without one. The base constructor
        /// runs first, then the assignments here, and CreateConstKeywordList last.
        /// </summary>
        public CatalogCustomToolRequest(UserCustomToolType toolType, UserCustomToolConfigMode customToolConfigMode, long baseToolObjectId,
            string baseToolOrderNumber, long leafParentNodeId, 
            Enum.Brand brand, 
            ICustomSolutionDataProvider dataProvider = null, string userName = null, string password = null, IJob job = null, int quantity = 0)
            : base(userName, password, toolType, customToolConfigMode, dataProvider, job, brand)
        {
            BaseToolObjectId = baseToolObjectId;
            BaseToolOrderNumber = baseToolOrderNumber;

            LeafParentNodeId = leafParentNodeId;
            Quantity = quantity;

            // ConstructWebUrl later fills each empty parameter here whose name matches a key of
            // _constKeywordDirectory. GetCustomToolWebUrl fills CONTEXT-VALUE%5B25%5D= and may
            // swap every CSENDMILL for the tool type name. All other empty parameters stay empty.
            WebUrlStart = "parameterNaming=BAPI-CRM&ipcScenario=CRM&caller=erpordermaintain&callermessage=&scenario.xcm=KD&productIdERP=CSENDMILL&productType=&product_logsys=&language=&kbId=1+&kbName=CSENDMILL&kbVersion=CONFIGAIR&kbLogsys=D11CLNT120&kbProfile=CSENDMILL&kbDate=&uiname=CSENDMILL&ipc.dispatcher=false&ipc.host=&ipc.port=&ipc.client=120&ipc.session=&structure.hookurl=http%3A%2F%2Flocalhost:53905%2FMiviNorDummy&DOCUMENTID=&ITEMID=&documentCurrencyUnit=USD&localCurrencyUnit=USD&salesOrganisation=1101&distributionChannel=02&salesQuantityUnit=PC&salesQuantityValue=1.000&salesQuantityValueInternal=1.000&departureCountry=US&pricingDate=&procedureName=&pricingRelevant=T&pricingApplication=V&pricingUsage=A&behavior.display=F&r3Value=Y&SPC_ERROR_CODE=&use_callback=T&CONTEXT-NAME%5B1%5D=VBAK-VBELN&CONTEXT-VALUE%5B1%5D=&CONTEXT-NAME%5B2%5D=VBAK-AUART&CONTEXT-VALUE%5B2%5D=ZQT&CONTEXT-NAME%5B3%5D=VBAK-ERDAT&CONTEXT-VALUE%5B3%5D=&CONTEXT-NAME%5B4%5D=VBAK-AUDAT&CONTEXT-VALUE%5B4%5D=&CONTEXT-NAME%5B5%5D=VBAK-KUNNR&CONTEXT-VALUE%5B5%5D=70066006&CONTEXT-NAME%5B6%5D=VBAK-VKORG&CONTEXT-VALUE%5B6%5D=1101&CONTEXT-NAME%5B7%5D=VBAK-VTWEG&CONTEXT-VALUE%5B7%5D=01&CONTEXT-NAME%5B8%5D=VBAK-AEDAT&CONTEXT-VALUE%5B8%5D=&CONTEXT-NAME%5B9%5D=VBAK-WAERK&CONTEXT-VALUE%5B9%5D=USD&CONTEXT-NAME%5B10%5D=VBAK-KVGR1&CONTEXT-VALUE%5B10%5D=&CONTEXT-NAME%5B11%5D=VBAK-KVGR2&CONTEXT-VALUE%5B11%5D=&CONTEXT-NAME%5B12%5D=VBAK-KVGR3&CONTEXT-VALUE%5B12%5D=&CONTEXT-NAME%5B13%5D=VBAK-KVGR4&CONTEXT-VALUE%5B13%5D=&CONTEXT-NAME%5B14%5D=VBAK-KVGR5&CONTEXT-VALUE%5B14%5D=&CONTEXT-NAME%5B15%5D=VBAK-SPART&CONTEXT-VALUE%5B15%5D=04&CONTEXT-NAME%5B16%5D=VBAK-KALSM&CONTEXT-VALUE%5B16%5D=&CONTEXT-NAME%5B17%5D=VBAK-VDATU&CONTEXT-VALUE%5B17%5D=&CONTEXT-NAME%5B18%5D=VBAK-VKGRP&CONTEXT-VALUE%5B18%5D=&CONTEXT-NAME%5B19%5D=VBAK-AWAHR&CONTEXT-VALUE%5B19%5D=&CONTEXT-NAME%5B20%5D=VBAK-VSBED&CONTEXT-VALUE%5B20%5D=&CONTEXT-NAME%5B21%5D=VBAK-STCEG_L&CONTEXT-VALUE%5B21%5D=&CONTEXT-NAME%5B22%5D=VBAK-ANGDT&CONTEXT-VALUE%5B22%5D=&CONTEXT-NAME%5B23%5D=VBAK-VBTYP&CONTEXT-VALUE%5B23%5D=&CONTEXT-NAME%5B24%5D=VBAP-VBELN&CONTEXT-VALUE%5B24%5D=&CONTEXT-NAME%5B25%5D=VBAP-MATWA&CONTEXT-VALUE%5B25%5D=&CONTEXT-NAME%5B26%5D=VBAP-ARKTX&CONTEXT-VALUE%5B26%5D=Custom+Solutions+Endmill&CONTEXT-NAME%5B27%5D=VBAP-PSTYV&CONTEXT-VALUE%5B27%5D=&CONTEXT-NAME%5B28%5D=VBAP-ERDAT&CONTEXT-VALUE%5B28%5D=&CONTEXT-NAME%5B29%5D=VBAP-UMVKZ&CONTEXT-VALUE%5B29%5D=&CONTEXT-NAME%5B30%5D=VBAP-UMVKN&CONTEXT-VALUE%5B30%5D=&CONTEXT-NAME%5B31%5D=VBAP-VRKME&CONTEXT-VALUE%5B31%5D=&CONTEXT-NAME%5B32%5D=VBAP-MEINS&CONTEXT-VALUE%5B32%5D=&CONTEXT-NAME%5B33%5D=VBAP-BRGEW&CONTEXT-VALUE%5B33%5D=&CONTEXT-NAME%5B34%5D=VBAP-NTGEW&CONTEXT-VALUE%5B34%5D=&CONTEXT-NAME%5B35%5D=VBAP-GEWEI&CONTEXT-VALUE%5B35%5D=&CONTEXT-NAME%5B36%5D=VBAP-VOLUM&CONTEXT-VALUE%5B36%5D=&CONTEXT-NAME%5B37%5D=VBAP-VOLEH&CONTEXT-VALUE%5B37%5D=&CONTEXT-NAME%5B38%5D=VBAP-MVGR1&CONTEXT-VALUE%5B38%5D=&CONTEXT-NAME%5B39%5D=VBAP-MVGR2&CONTEXT-VALUE%5B39%5D=&CONTEXT-NAME%5B40%5D=VBAP-MVGR3&CONTEXT-VALUE%5B40%5D=&CONTEXT-NAME%5B41%5D=VBAP-MVGR4&CONTEXT-VALUE%5B41%5D=&CONTEXT-NAME%5B42%5D=VBAP-MVGR5&CONTEXT-VALUE%5B42%5D=&CONTEXT-NAME%5B43%5D=VBAP-AWAHR&CONTEXT-VALUE%5B43%5D=&CONTEXT-NAME%5B44%5D=VBAP-KWMENG&CONTEXT-VALUE%5B44%5D=1.000&CONTEXT-NAME%5B45%5D=VBAP-AEDAT&CONTEXT-VALUE%5B45%5D=&CONTEXT-NAME%5B46%5D=VBAP-LPRIO&CONTEXT-VALUE%5B46%5D=&CONTEXT-NAME%5B47%5D=VBAP-PMATN&CONTEXT-VALUE%5B47%5D=&CONTEXT-NAME%5B48%5D=VBAP-PRODH&CONTEXT-VALUE%5B48%5D=&CONTEXT-NAME%5B49%5D=VBAP-MATNR&CONTEXT-VALUE%5B49%5D=CSENDMILL&CONTEXT-NAME%5B50%5D=VBAP-UMZIN&CONTEXT-VALUE%5B50%5D=&CONTEXT-NAME%5B51%5D=VBAP-UMZIZ&CONTEXT-VALUE%5B51%5D=&CONTEXT-NAME%5B52%5D=VBAP-VSTEL&CONTEXT-VALUE%5B52%5D=&CONTEXT-NAME%5B53%5D=VBAP-ZMENG&CONTEXT-VALUE%5B53%5D=&CONTEXT-NAME%5B54%5D=VBAP-ZIEME&CONTEXT-VALUE%5B54%5D=&CONTEXT-NAME%5B55%5D=VBAP-WERKS&CONTEXT-VALUE%5B55%5D=&CONTEXT-NAME%5B56%5D=MAEPV-MATNR&CONTEXT-VALUE%5B56%5D=CSENDMILL&CONTEXT-NAME%5B57%5D=MAEPV-WZEIT&CONTEXT-VALUE%5B57%5D=&CONTEXT-NAME%5B58%5D=MAEPV-STDPD&CONTEXT-VALUE%5B58%5D=&CONTEXT-NAME%5B59%5D=MAEPV-DZEIT&CONTEXT-VALUE%5B59%5D=&CONTEXT-NAME%5B60%5D=MAAPV-ARKTX&CONTEXT-VALUE%5B60%5D=Custom+Solutions+Endmill&CONTEXT-NAME%5B61%5D=MAAPV-BRGEW&CONTEXT-VALUE%5B61%5D=&CONTEXT-NAME%5B62%5D=MAAPV-MATNR&CONTEXT-VALUE%5B62%5D=CSENDMILL&CONTEXT-NAME%5B63%5D=MAAPV-NTGEW&CONTEXT-VALUE%5B63%5D=&CONTEXT-NAME%5B64%5D=MAAPV-PMATN&CONTEXT-VALUE%5B64%5D=&CONTEXT-NAME%5B65%5D=MAAPV-VOLUM&CONTEXT-VALUE%5B65%5D=&CONTEXT-NAME%5B66%5D=MAAPV-VOLEH&CONTEXT-VALUE%5B66%5D=&CONTEXT-NAME%5B67%5D=MAAPV-GEWEI&CONTEXT-VALUE%5B67%5D=&CONTEXT-NAME%5B68%5D=MAAPV-MTART&CONTEXT-VALUE%5B68%5D=&CONTEXT-NAME%5B69%5D=MAAPV-DWERK&CONTEXT-VALUE%5B69%5D=&CONTEXT-NAME%5B70%5D=VBKD-PRSDT&CONTEXT-VALUE%5B70%5D=&CONTEXT-NAME%5B71%5D=VBKD-ZTERM&CONTEXT-VALUE%5B71%5D=&CONTEXT-NAME%5B72%5D=VBKD-IHREZ&CONTEXT-VALUE%5B72%5D=&CONTEXT-NAME%5B73%5D=VBKD-KDGRP&CONTEXT-VALUE%5B73%5D=&CONTEXT-NAME%5B74%5D=VBKD-KURSK&CONTEXT-VALUE%5B74%5D=&CONTEXT-NAME%5B75%5D=VBKD-INCO1&CONTEXT-VALUE%5B75%5D=&CONTEXT-NAME%5B76%5D=VBKD-INCO2&CONTEXT-VALUE%5B76%5D=&CONTEXT-NAME%5B77%5D=VBKD-KONDA&CONTEXT-VALUE%5B77%5D=&CONTEXT-NAME%5B78%5D=VBKD-PLTYP&CONTEXT-VALUE%5B78%5D=&CONTEXT-NAME%5B79%5D=VBKD-KURSK_DAT&CONTEXT-VALUE%5B79%5D=&CONTEXT-NAME%5B80%5D=VBKD-J_1AREGIO&CONTEXT-VALUE%5B80%5D=&CONTEXT-NAME%5B81%5D=VBPA_AG-KUNNR&CONTEXT-VALUE%5B81%5D=70066006&CONTEXT-NAME%5B82%5D=VBPA_AG-LAND1&CONTEXT-VALUE%5B82%5D=US&CONTEXT-NAME%5B83%5D=VBPA_WE-KUNNR&CONTEXT-VALUE%5B83%5D=70066006&CONTEXT-NAME%5B84%5D=VBPA_WE-LAND1&CONTEXT-VALUE%5B84%5D=US&DATE_FORMAT=MM%2Fdd%2Fyyyy&DECIMAL_SEPARATOR=&GROUPING_SEPARATOR=&CFG-KBNAME%5B1%5D=CSENDMILL&CFG-ROOT_ID%5B1%5D=1&CFG-SCE%5B1%5D=&CFG_POSEX%5B1%5D=0&CFG-KBBUILD%5B1%5D=CONFIGAIR&CFG-CFGINFO%5B1%5D=&behavior.display=T&CFG-CONSISTENT%5B1%5D=T&CFG-COMPLETE%5B1%5D=T&INS-INST_ID%5B1%5D=1&INS-OBJ_KEY%5B1%5D=CSENDMILL&INS-OBJ_TXT%5B1%5D=Custom+Solutions+Endmill&INS-OBJ_TYPE%5B1%5D=MARA&INS-CLASS_TYPE%5B1%5D=300&INS-CONSISTENT%5B1%5D=T&INS-COMPLETE%5B1%5D=T&INS-QUANTITY_UNIT%5B1%5D=PC&CFG-CONFIG_ID%5B1%5D=1&CFG-ROOT_ID%5B1%5D=1&CFG-SCE%5B1%5D=1&CFG-KBNAME%5B1%5D=CSENDMILL&CFG-KBVERSION%5B1%5D=CONFIGAIR&CFG-KBPROFILE%5B1%5D=CSENDMILL&CFG-COMPLETE%5B1%5D=T&CFG-CONSISTENT%5B1%5D=T&CFG-KBLANGUAGE%5B1%5D=E&CFG-CFGINFO%5B1%5D=&INS-CONFIG_ID%5B1%5D=1&INS-INST_ID%5B1%5D=1&INS-OBJ_KEY%5B1%5D=CSENDMILL&INS-OBJ_TYPE%5B1%5D=MARA";
            
            // Begins with '&', which ends the last VAL-AUTHOR parameter that ConstructWebUrl
            // leaves open.
            WebUrlEnd = "&CFG_POSEX%5B1%5D=0&CFG-KBBUILD%5B1%5D=CONFIGAIR&INS-OBJ_TXT%5B1%5D=Custom Solutions Endmill&INS-CLASS_TYPE%5B1%5D=300&INS-CONSISTENT%5B1%5D=T&INS-COMPLETE%5B1%5D=T&INS-QUANTITY_UNIT%5B1%5D=PC";


            CreateConstKeywordList();
        }

        #endregion
        #region Methods 
        /// <summary>
        /// Fills VcParmToDefaultValue list by VAL-CHARC/VAL-VALUE pairs
        /// </summary>
        protected virtual void GetVcParamToDefaultValue()
        {
            // These pairs are used unless a derived class overrides this method. Because each call
            // builds a new dictionary, building the URL twice does not add the pairs twice.
            VcParmToDefaultValue = new Dictionary<string, string>
                {
                    {"CS_MATL_CREATE", "Y"},
                    {"CS_PROPOSAL_DWG", "Y"},
                    {"CS_WORKFLOW_REQ", "N"},
                    {"XX_JALDETIA", "X"}
                };
        }

        public override ICustomToolPriceAvailabilityInfo CreateCustomToolRequest()
        {
            // Passes this request, with a true flag, to DataProvider and returns its result
            // unchanged. A null DataProvider makes this call throw.
            return DataProvider.CreateCustomToolRequest(this, true);
        }

        public override string GetCustomToolWebUrl()
        {
            // Has to run before ConstructWebUrl, which iterates VcParmToDefaultValue and would
            // fail while it is still null.
            GetVcParamToDefaultValue();
            var result = ConstructWebUrl();

            // Right-aligns BaseToolOrderNumber in 18 zero characters. For 12345 the loop starts at
            // index 18 - 5 = 13 and gives 000000000000012345. The number must be non-null and at
            // most 18 characters long; a longer one makes the start index negative.
            var orderNumberPart = Enumerable.Repeat('0', 18).ToArray();

            var counter = 0;

            // i walks the last BaseToolOrderNumber.Length slots, while counter reads the order
            // number from its first character.
            for (var i = orderNumberPart.Length - BaseToolOrderNumber.Length; i < orderNumberPart.Length; ++i)
                orderNumberPart[i] = BaseToolOrderNumber[counter++];

            var orderNumberPartString = new string(orderNumberPart);

            // For Sendmill the CSENDMILL tokens stay. For any other type every CSENDMILL in the
            // URL becomes the enum name first, and then the padded order number goes in after its
            // placeholder.
            if (ToolType == UserCustomToolType.Sendmill)
                return result.Replace(BaseOrderNumberPlaceHolder,
                    BaseOrderNumberPlaceHolder + orderNumberPartString);

            return result.Replace("CSENDMILL", ToolType.ToString())
                .Replace(BaseOrderNumberPlaceHolder,
                    BaseOrderNumberPlaceHolder + orderNumberPartString);
        }

        /// <summary>
        /// Joins WebUrlStart, one block per pair and WebUrlEnd, then applies the placeholder table.
        /// With an empty dictionary the two fragments are joined directly.
        /// </summary>
        protected string ConstructWebUrl()
        {
            var sb = new StringBuilder(WebUrlStart);

            // Indexes start at 1 and rise by one per pair, so the four default pairs get indexes 1
            // to 4 in the dictionary's enumeration order.
            var counter = 1;

            // For a first pair of CS_MATL_CREATE and Y the block reads
            // &VAL-CONFIG_ID%5B1%5D=1&VAL-INST_ID%5B1%5D=1&VAL-CHARC%5B1%5D=CS_MATL_CREATE&VAL-VALUE%5B1%5D=Y,
            // followed by empty CHARC_TXT, VALUE_TXT and AUTHOR parameters. Keys and values are
            // appended without percent-encoding.
            foreach (var i in VcParmToDefaultValue)
            {
                sb.Append("&");
                sb.Append("VAL-CONFIG_ID");
                sb.Append("%5B");
                sb.Append(counter);
                sb.Append("%5D=");
                sb.Append("1");
                sb.Append("&");

                sb.Append("VAL-INST_ID");
                sb.Append("%5B");
                sb.Append(counter);
                sb.Append("%5D=");
                sb.Append("1");
                sb.Append("&");

                sb.Append("VAL-CHARC");
                sb.Append("%5B");
                sb.Append(counter);
                sb.Append("%5D=");
                sb.Append(i.Key);
                sb.Append("&");

                sb.Append("VAL-VALUE");
                sb.Append("%5B");
                sb.Append(counter);
                sb.Append("%5D=");
                sb.Append(i.Value);
                sb.Append("&");

                sb.Append("VAL-CHARC_TXT");
                sb.Append("%5B");
                sb.Append(counter);
                sb.Append("%5D=");
                sb.Append("&");

                sb.Append("VAL-VALUE_TXT");
                sb.Append("%5B");
                sb.Append(counter);
                sb.Append("%5D=");
                sb.Append("&");

                // No '&' follows VAL-AUTHOR, because the next block or WebUrlEnd supplies the
                // separator.
                sb.Append("VAL-AUTHOR");
                sb.Append("%5B");
                sb.Append(counter);
                sb.Append("%5D=");

                counter++;
            }

            sb.Append(WebUrlEnd);

            var result = sb.ToString();

            // Replaces every occurrence of each placeholder with the placeholder plus its value,
            // so kbDate= becomes kbDate= followed by the eight date digits. This runs after the
            // VAL blocks are in the string, so it covers them as well.
            result = _constKeywordDirectory.Aggregate(result,
                (current, keyValuePair) => current.Replace(keyValuePair.Key, keyValuePair.Value));
            return result;
        }
        #endregion
    }
}
