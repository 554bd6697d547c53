/*
 * Holds lookup tables that turn short codes into Russian display text: currency codes,
 * measure-unit codes, offer types, country codes, certificate types, and waybill field names
 * mapped to column headings, plus a table of widths for some of those fields. Every table is a
 * public static field that starts out empty, and FillDictionaries calls each Fill method in turn
 * to populate them, so it, or the individual Fill methods, must run before any lookup. Each Fill
 * method writes through the dictionary indexer, so a repeated call overwrites the same keys with
 * the same text instead of throwing. FillWaybillAttributes is the only method with a return value,
 * and it fills two tables at once: headings and widths.
 */
using System.Collections.Generic;

namespace PrintDictionary
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal to its assembly. It has only
    /// static members, so callers use it through the type name and never need an instance. Every
    /// table is a public static field, so all callers share one set of dictionaries, and a change
    /// made by one caller, such as adding or overwriting a key, is seen by every other caller.
    /// </summary>
    class DicHelpers
    {
        /// <summary>
        /// Keyed by three-letter ISO 4217 currency codes. Each value repeats the code and adds the
        /// Russian name in parentheses, so "EUR" yields "EUR (Евро)" and printing the value alone
        /// shows both parts. The default string comparer is ordinal and case-sensitive, so a lookup
        /// with "eur" finds nothing.
        /// </summary>
        public static Dictionary<string, string> currencies = new Dictionary<string, string>();
        /// <summary>
        /// Keyed by unit codes of two shapes: three-digit numeric strings such as "018", and letter
        /// or letter-digit strings such as "KGM" or "H87". Values hold the unit name only, without
        /// the code, unlike currencies. Because the keys are strings, leading zeros are part of
        /// each key.
        /// </summary>
        public static Dictionary<string, string> measureUnits = new Dictionary<string, string>();
        /// <summary>
        /// Keyed by short offer-type codes; after filling it holds the empty code plus two more.
        /// </summary>
        public static Dictionary<string, string> offerTypes = new Dictionary<string, string>();
        /// <summary>
        /// Keyed by two-letter country codes; values are Russian country or territory names without
        /// the code.
        /// </summary>
        public static Dictionary<string, string> countries = new Dictionary<string, string>();
        /// <summary>
        /// Keyed by certificate and declaration type codes whose length varies between three and
        /// seven characters; values are full Russian titles, some of them long sentences.
        /// </summary>
        public static Dictionary<string, string> certificateTypes = new Dictionary<string, string>();
        /// <summary>
        /// Maps waybill line field names to Russian column headings. Unlike the code tables above,
        /// it gets no empty-key entry, so an empty or unknown field name is simply absent.
        /// </summary>
        public static Dictionary<string, string> waybillAttributes = new Dictionary<string, string>();
        /// <summary>
        /// Holds a width number for a subset of the waybill field names only. Values are doubles
        /// rather than strings. Keys without a width are absent rather than mapped to zero, so a
        /// caller must test for the key, for example with TryGetValue, before using a width.
        /// </summary>
        public static Dictionary<string, double> attributesWidth = new Dictionary<string, double>();

        /// <summary>
        /// Populates every table by calling each Fill method once. The whole call must complete
        /// before any lookup, because the fields start out empty and a lookup through the indexer
        /// on a missing key throws KeyNotFoundException. Calling it again is harmless: each entry
        /// is assigned through the indexer, which overwrites an existing key instead of throwing as
        /// Add would.
        /// </summary>
        public static void FillDictionaries()
        {
            // Each of these calls touches only its own field, so they can be reordered freely;
            // what matters is that all of them have run before the first lookup in any table.
            FillCurrencies();
            FillMeasureUnits();
            FillOfferTypes();
            FillCountries();
            FillCertificateTypes();
            // The returned dictionary is dropped here because it is the very object stored in
            // waybillAttributes. This call is also the only one that fills attributesWidth, so
            // leaving it out would leave both waybill tables empty.
            FillWaybillAttributes();
        }

        /// <summary>
        /// Writes one entry per currency code into the shared currencies table. Entries are
        /// assigned with the indexer, so existing keys are overwritten, and keys added earlier by
        /// other code remain, because the method never clears the table first.
        /// </summary>
        public static void FillCurrencies()
        {
            // Registering the empty code means a lookup with an empty string finds an entry and
            // returns empty text instead of throwing. A null key would still throw
            // ArgumentNullException, since Dictionary rejects null keys.
            currencies[""] = "";
            // From here on, every value follows one pattern: the key, a space, then the Russian
            // name in parentheses. For "AED" the value starts with "AED (" followed by the name,
            // so a report that prints only the value still shows the code.
            currencies["AED"] = "AED (Дирхам (ОАЭ))";
            currencies["AFN"] = "AFN (Афгани)";
            currencies["ALL"] = "ALL (Лек)";
            currencies["AMD"] = "AMD (Армянский драм)";
            currencies["ANG"] = "ANG (Нидерландский антильский гульден)";
            currencies["AOA"] = "AOA (Кванза)";
            currencies["ARS"] = "ARS (Аргентинское песо)";
            currencies["AUD"] = "AUD (Австралийский доллар)";
            currencies["AWG"] = "AWG (Арубанский флорин)";
            currencies["AZN"] = "AZN (Азербайджанский манат)";
            currencies["BAM"] = "BAM (Конвертируемая марка)";
            currencies["BBD"] = "BBD (Барбадосский доллар)";
            currencies["BDT"] = "BDT (Така)";
            currencies["BGN"] = "BGN (Болгарский лев)";
            currencies["BHD"] = "BHD (Бахрейнский динар)";
            currencies["BIF"] = "BIF (Бурундийский франк)";
            currencies["BMD"] = "BMD (Бермудский доллар)";
            currencies["BND"] = "BND (Брунейский доллар)";
            currencies["BOB"] = "BOB (Боливеано)";
            currencies["BOV"] = "BOV (Мвдол)";
            currencies["BRL"] = "BRL (Бразильский реал)";
            currencies["BSD"] = "BSD (Багамский доллар)";
            currencies["BTN"] = "BTN (Нгултрум)";
            currencies["BWP"] = "BWP (Пула)";
            // Two keys can carry the same display text, as these two adjacent codes do. The table
            // is a one-way map from code to text, so searching it by value would return whichever
            // matching entry enumeration meets first.
            currencies["BYN"] = "BYN (Белорусский рубль)";
            currencies["BYR"] = "BYR (Белорусский рубль)";
            currencies["BZD"] = "BZD (Белизский доллар)";
            currencies["CAD"] = "CAD (Канадский доллар)";
            currencies["CDF"] = "CDF (Конголезский франк)";
            currencies["CHE"] = "CHE (WIR-евро)";
            currencies["CHF"] = "CHF (Швейцарский франк)";
            currencies["CHW"] = "CHW (WIR-франк)";
            currencies["CLF"] = "CLF (Единица развития)";
            currencies["CLP"] = "CLP (Чилийское песо)";
            currencies["CNY"] = "CNY (Юань)";
            currencies["COP"] = "COP (Колумбийский песо)";
            currencies["COU"] = "COU (Единица реальной стоимости)";
            currencies["CRC"] = "CRC (Костариканский колон)";
            currencies["CUC"] = "CUC (Конвертируемое песо)";
            currencies["CUP"] = "CUP (Кубинское песо)";
            currencies["CVE"] = "CVE (Эскудо Кабо-Верде)";
            currencies["CZK"] = "CZK (Чешская крона)";
            currencies["DJF"] = "DJF (Франк Джибути)";
            currencies["DKK"] = "DKK (Датская Крона)";
            currencies["DOP"] = "DOP (Доминиканское песо)";
            currencies["DZD"] = "DZD (Алжирский динар)";
            currencies["EGP"] = "EGP (Египетский фунт)";
            currencies["ERN"] = "ERN (Накфа)";
            currencies["ETB"] = "ETB (Эфиопский быр)";
            currencies["EUR"] = "EUR (Евро)";
            currencies["FJD"] = "FJD (Доллар Фиджи)";
            currencies["FKP"] = "FKP (Фунт Фолклендских островов)";
            currencies["GBP"] = "GBP (Фунт стерлингов)";
            currencies["GEL"] = "GEL (Лари)";
            currencies["GHS"] = "GHS (Ганский седи)";
            currencies["GIP"] = "GIP (Гибралтарский фунт)";
            currencies["GMD"] = "GMD (Даласи)";
            currencies["GNF"] = "GNF (Гвинейский франк)";
            currencies["GTQ"] = "GTQ (Кетсаль)";
            currencies["GYD"] = "GYD (Гайанский доллар)";
            currencies["HKD"] = "HKD (Гонконгский доллар)";
            currencies["HNL"] = "HNL (Лемпира)";
            currencies["HRK"] = "HRK (Хорватская куна)";
            currencies["HTG"] = "HTG (Гурд)";
            currencies["HUF"] = "HUF (Форинт)";
            currencies["IDR"] = "IDR (Рупия)";
            currencies["ILS"] = "ILS (Новый израильский шекель)";
            currencies["INR"] = "INR (Индийская рупия)";
            currencies["IQD"] = "IQD (Иракский динар)";
            currencies["IRR"] = "IRR (Иранский риал)";
            currencies["ISK"] = "ISK (Исландская крона)";
            currencies["JMD"] = "JMD (Ямайский доллар)";
            currencies["JOD"] = "JOD (Иорданский динар)";
            currencies["JPY"] = "JPY (Иена)";
            currencies["KES"] = "KES (Кенийский шиллинг)";
            currencies["KGS"] = "KGS (Сом)";
            currencies["KHR"] = "KHR (Риель)";
            currencies["KMF"] = "KMF (Франк Комор)";
            currencies["KPW"] = "KPW (Северокорейская вона)";
            currencies["KRW"] = "KRW (Вона)";
            currencies["KWD"] = "KWD (Кувейтский динар)";
            currencies["KYD"] = "KYD (Доллар островов Кайман)";
            currencies["KZT"] = "KZT (Тенге)";
            currencies["LAK"] = "LAK (Кип)";
            currencies["LBP"] = "LBP (Ливанский фунт)";
            currencies["LKR"] = "LKR (Шри-Ланкйская рупия)";
            currencies["LRD"] = "LRD (Либерийский доллар)";
            currencies["LSL"] = "LSL (Лоти)";
            currencies["LYD"] = "LYD (Ливийский динар)";
            currencies["MAD"] = "MAD (Марокканский дирхам)";
            currencies["MDL"] = "MDL (Молдавский Лей)";
            currencies["MGA"] = "MGA (Малагасийский ариари)";
            currencies["MKD"] = "MKD (Денар)";
            currencies["MMK"] = "MMK (Кьят)";
            currencies["MNT"] = "MNT (Тугрик)";
            currencies["MOP"] = "MOP (Патака)";
            currencies["MRO"] = "MRO (Угия)";
            currencies["MUR"] = "MUR (Маврикийская рупия)";
            currencies["MVR"] = "MVR (Руфия)";
            currencies["MWK"] = "MWK (Квача)";
            currencies["MXN"] = "MXN (Мексиканское песо)";
            currencies["MXV"] = "MXV (Мексиканская инверсионная единица)";
            currencies["MYR"] = "MYR (Малазийский ринггит)";
            currencies["MZN"] = "MZN (Мозамбийский метикал)";
            currencies["NAD"] = "NAD (Доллар Намибии)";
            currencies["NGN"] = "NGN (Наира)";
            currencies["NIO"] = "NIO (Золотая кордоба)";
            currencies["NOK"] = "NOK (Норвежская крона)";
            currencies["NPR"] = "NPR (Непальская рупия)";
            currencies["NZD"] = "NZD (Новозеландский доллар)";
            currencies["OMR"] = "OMR (Оманский риал)";
            currencies["PAB"] = "PAB (Бальбоа)";
            currencies["PEN"] = "PEN (Новый соль)";
            currencies["PGK"] = "PGK (Кина)";
            currencies["PHP"] = "PHP (Филиппинское песо)";
            currencies["PKR"] = "PKR (Пакистанская рупия)";
            currencies["PLN"] = "PLN (Злотый)";
            currencies["PYG"] = "PYG (Гуарани)";
            currencies["QAR"] = "QAR (Катарский риал)";
            currencies["RON"] = "RON (Новый румынский лей)";
            currencies["RSD"] = "RSD (Сербский динар)";
            // Lookups are exact: " RUB" with a leading space, or "rub" in lower case, misses this
            // entry, so callers should trim and upper-case codes before looking them up if their
            // input may differ.
            currencies["RUB"] = "RUB (Российский рубль)";
            currencies["RWF"] = "RWF (Франк Руанды)";
            currencies["SAR"] = "SAR (Саудовский риал)";
            currencies["SBD"] = "SBD (Доллар Соломоновых островов)";
            currencies["SCR"] = "SCR (Сейшельская рупия)";
            currencies["SDG"] = "SDG (Суданский фунт)";
            currencies["SEK"] = "SEK (Шведская крона)";
            currencies["SGD"] = "SGD (Сингапурский доллар)";
            currencies["SHP"] = "SHP (Фунт Святой Елены)";
            currencies["SLL"] = "SLL (Леоне)";
            currencies["SOS"] = "SOS (Сомалийский шиллинг)";
            currencies["SRD"] = "SRD (Суринамский доллар)";
            currencies["SSP"] = "SSP (Южносуданский фунт)";
            currencies["STD"] = "STD (Добра)";
            currencies["SVC"] = "SVC (Сальвадорский колон)";
            currencies["SYP"] = "SYP (Сирийский фунт)";
            currencies["SZL"] = "SZL (Лилангени)";
            currencies["THB"] = "THB (Бат)";
            currencies["TJS"] = "TJS (Сомони)";
            currencies["TMT"] = "TMT (Новый туркменистанский манат)";
            currencies["TND"] = "TND (Тунисский динар)";
            currencies["TOP"] = "TOP (Паанга)";
            currencies["TRY"] = "TRY (Турецкая лира)";
            currencies["TTD"] = "TTD (Доллар Тринидада и Тобаго)";
            currencies["TWD"] = "TWD (Новый тайваньский доллар)";
            currencies["TZS"] = "TZS (Танзанийский шиллинг)";
            currencies["UAH"] = "UAH (Гривна)";
            currencies["UGX"] = "UGX (Угандийский шиллинг)";
            currencies["USD"] = "USD (Доллар США)";
            currencies["USN"] = "USN (Доллар следущего дня)";
            currencies["UYI"] = "UYI (Уругвайское песо в индексированных единицах)";
            currencies["UYU"] = "UYU (Уругвайское песо)";
            currencies["UZS"] = "UZS (Узбекский сум)";
            currencies["VEF"] = "VEF (Боливар фуэрте)";
            currencies["VND"] = "VND (Донг)";
            currencies["VUV"] = "VUV (Вату)";
            currencies["WST"] = "WST (Тала)";
            currencies["XAF"] = "XAF (Франк КФА ВЕАС)";
            // Codes beginning with X name metals, composite units and special codes alongside
            // ordinary currencies. They are stored and looked up exactly like national currency
            // codes, with the same code-plus-name value format.
            currencies["XAG"] = "XAG (Серебро)";
            currencies["XAU"] = "XAU (Золото)";
            currencies["XBA"] = "XBA (Европейская составная единица EURCO)";
            currencies["XBB"] = "XBB (Европейская валютная единица EMU-6)";
            currencies["XBC"] = "XBC (Европейская расчётная единица EUA-9)";
            currencies["XBD"] = "XBD (Европейская расчётная единица EUA-17)";
            currencies["XCD"] = "XCD (Восточно-карибский доллар)";
            currencies["XDR"] = "XDR (СДР (специальные права заимствования))";
            currencies["XOF"] = "XOF (Франк UIC)";
            currencies["XPD"] = "XPD (Палладий)";
            currencies["XPF"] = "XPF (Франк КФП)";
            currencies["XPT"] = "XPT (Платина)";
            currencies["XSU"] = "XSU (Сукре)";
            currencies["XTS"] = "XTS (Тестовый код)";
            currencies["XUA"] = "XUA (Расчетная единица ADB)";
            currencies["XXX"] = "XXX (Без валюты)";
            // Keys appear in alphabetical order in the source, but Dictionary does not guarantee
            // any enumeration order, so code that lists all currencies, for a dropdown or a
            // printout, should sort the keys itself.
            currencies["YER"] = "YER (Йеменский риал)";
            currencies["ZAR"] = "ZAR (Рэнд)";
            currencies["ZMW"] = "ZMW (Замбийская квача)";
            currencies["ZWL"] = "ZWL (Доллар Зимбабве)";
        }

        /// <summary>
        /// Writes one entry per measure-unit code. Values carry only the unit name, so a caller
        /// that wants the code shown next to the name has to combine them itself, unlike with
        /// currencies. As with the other Fill methods, existing keys are overwritten and nothing is
        /// removed.
        /// </summary>
        public static void FillMeasureUnits()
        {
            // The empty code again maps to empty text, so a line with no unit code can be looked
            // up the same way as one with a code.
            measureUnits[""] = "";
            // Numeric codes are stored as three-character strings with leading zeros. A code held
            // as the integer 18 must be formatted back with its leading zero, for example
            // 18.ToString("D3") gives "018"; plain 18.ToString() gives "18", which is not a key
            // here.
            measureUnits["018"] = "Погонный метр";
            measureUnits["019"] = "Тысяча погонных метров";
            measureUnits["020"] = "Условный метр";
            measureUnits["048"] = "Тысяча условных метров";
            measureUnits["049"] = "Километр условных труб";
            measureUnits["054"] = "Тысяча квадратных дециметров";
            measureUnits["056"] = "Миллион квадратных дециметров";
            measureUnits["057"] = "Миллион квадратных метров";
            measureUnits["060"] = "Тысяча гектаров";
            measureUnits["062"] = "Условный квадратный метр";
            measureUnits["063"] = "Тысяча условных квадратных метров";
            measureUnits["064"] = "Миллион условных квадратных метров";
            measureUnits["081"] = "Квадратный метр общей площади";
            measureUnits["082"] = "Тысяча квадратных метров общей площади";
            measureUnits["083"] = "Миллион квадратных метров общей площади";
            measureUnits["084"] = "Квадратный метр жилой площади";
            measureUnits["085"] = "Тысяча квадратных метров жилой площади";
            measureUnits["086"] = "Миллион квадратных метров жилой площади";
            measureUnits["087"] = "Квадратный метр учебно-лабораторных зданий";
            measureUnits["088"] = "Тысяча квадратных метров учебно-лабораторных зданий";
            measureUnits["089"] = "Миллион квадратных метров в двухмиллиметровом исчислении";
            measureUnits["114"] = "Тысяча кубических метров";
            measureUnits["115"] = "Миллиард кубических метров";
            measureUnits["116"] = "Декалитр";
            measureUnits["119"] = "Тысяча декалитров";
            measureUnits["120"] = "Миллион декалитров";
            measureUnits["121"] = "Плотный кубический метр";
            measureUnits["123"] = "Условный кубический метр";
            measureUnits["124"] = "Тысяча условных кубических метров";
            measureUnits["125"] = "Миллион кубических метров переработки газа";
            measureUnits["127"] = "Тысяча плотных кубических метров";
            measureUnits["128"] = "Тысяча полулитров";
            measureUnits["129"] = "Миллион полулитров";
            measureUnits["130"] = "Тысяча литров";
            measureUnits["165"] = "Тысяча каратов метрических";
            measureUnits["167"] = "Миллион каратов метрических";
            measureUnits["169"] = "Тысяча тонн";
            measureUnits["171"] = "Миллион тонн";
            measureUnits["172"] = "Тонна условного топлива";
            measureUnits["175"] = "Тысяча тонн условного топлива";
            measureUnits["176"] = "Миллион тонн условного топлива";
            measureUnits["177"] = "Тысяча тонн единовременного хранения";
            measureUnits["178"] = "Тысяча тонн переработки";
            measureUnits["179"] = "Условная тонна";
            measureUnits["207"] = "Тысяча центнеров";
            measureUnits["226"] = "Вольт-ампер";
            measureUnits["231"] = "Метр в час";
            measureUnits["232"] = "Килокалория";
            measureUnits["234"] = "Тысяча гигакалорий";
            measureUnits["235"] = "Миллион гигакалорий";
            measureUnits["236"] = "Калория в час";
            measureUnits["237"] = "Килокалория в час";
            measureUnits["238"] = "Гигакалория в час";
            measureUnits["239"] = "Тысяча гигакалорий в час";
            measureUnits["241"] = "Миллион ампер-часов";
            measureUnits["242"] = "Миллион киловольт-ампер";
            measureUnits["248"] = "Киловольт-ампер реактивный";
            measureUnits["249"] = "Миллиард киловатт-часов";
            measureUnits["250"] = "Тысяча киловольт-ампер реактивных";
            measureUnits["251"] = "Лошадиная сила";
            measureUnits["252"] = "Тысяча лошадиных сил";
            measureUnits["253"] = "Миллион лошадиных сил";
            measureUnits["254"] = "Бит";
            measureUnits["255"] = "Байт";
            measureUnits["256"] = "Килобайт";
            measureUnits["257"] = "Мегабайт";
            measureUnits["258"] = "Бод";
            measureUnits["287"] = "Генри";
            measureUnits["301"] = "Техническая атмосфера (98066.5 Па)";
            measureUnits["313"] = "Тесла";
            measureUnits["316"] = "Киллограмм на кубический метр";
            measureUnits["317"] = "Килограмм на квадратный сантиметр";
            measureUnits["337"] = "Миллиметр водяного столба";
            measureUnits["338"] = "Миллиметр ртутного столба";
            measureUnits["339"] = "Сантиметр водяного столба";
            measureUnits["352"] = "Микросекунда";
            measureUnits["353"] = "Миллисекунда";
            measureUnits["359"] = "Сутки";
            // Money amounts such as rubles, thousands of rubles and so on are units in this table
            // as well, kept apart from the codes in currencies; a caller picks the table by what
            // the code describes.
            measureUnits["383"] = "Рубль";
            measureUnits["384"] = "Тысяча рублей";
            measureUnits["385"] = "Миллион рублей";
            measureUnits["386"] = "Миллиард рублей";
            measureUnits["387"] = "Триллион рублей";
            measureUnits["388"] = "Квадрильон рублей";
            measureUnits["414"] = "Пассажиро-километр";
            measureUnits["421"] = "Пассажирское место (пассажирских мест)";
            measureUnits["423"] = "Тысяча пассажиро-километров";
            measureUnits["424"] = "Миллион пассажиро-километров";
            measureUnits["427"] = "Пассажиропоток";
            measureUnits["449"] = "Тонно-километр";
            measureUnits["450"] = "Тысяча тонно-километров";
            measureUnits["451"] = "Миллион тонно-километров";
            measureUnits["479"] = "Тысяча наборов";
            measureUnits["510"] = "Грамм на киловатт-час";
            measureUnits["511"] = "Килограмм на гигакалорию";
            measureUnits["512"] = "Тонно-номер";
            measureUnits["513"] = "Автотонна";
            measureUnits["514"] = "Тонна тяги";
            measureUnits["515"] = "Дедвейт-тонна";
            measureUnits["516"] = "Тонна-танид";
            measureUnits["521"] = "Человек на квадратный метр";
            measureUnits["522"] = "Человек на квадратный километр";
            measureUnits["526"] = "Нормо-час";
            measureUnits["534"] = "Тонна в час";
            measureUnits["535"] = "Тонна в сутки";
            measureUnits["536"] = "Тонна в смену";
            measureUnits["537"] = "Тысяча тонн в сезон";
            measureUnits["538"] = "Тысяча тонн в год";
            measureUnits["539"] = "Человеко-час";
            measureUnits["540"] = "Человеко-день";
            measureUnits["541"] = "Тысяча человеко-дней";
            measureUnits["542"] = "Тысяча человеко-часов";
            measureUnits["543"] = "Тысяча условных банок в смену";
            measureUnits["544"] = "Миллион единиц в год";
            measureUnits["545"] = "Посещение в смену";
            measureUnits["546"] = "Тысяча посещений в смену";
            measureUnits["547"] = "Пара в смену";
            measureUnits["548"] = "Тысяча пар в смену";
            measureUnits["550"] = "Миллион тонн в год";
            measureUnits["552"] = "Тонна переработки в сутки";
            measureUnits["553"] = "Тысяча тонн переработки в сутки";
            measureUnits["554"] = "Центнер переработки в сутки";
            measureUnits["555"] = "Тысяча центнеров переработки в сутки";
            measureUnits["556"] = "Тысяча голов в год";
            measureUnits["557"] = "Миллион голов в год";
            measureUnits["558"] = "Тысяча птицемест";
            measureUnits["559"] = "Тысяча кур-несушек";
            measureUnits["561"] = "Тысяча тонн пара в час";
            measureUnits["562"] = "Тысяча прядильных веретен";
            measureUnits["563"] = "Тысяча прядильных мест";
            measureUnits["639"] = "Доза";
            measureUnits["640"] = "Тысяча доз";
            measureUnits["642"] = "Единица";
            measureUnits["643"] = "Тысяча единиц";
            measureUnits["644"] = "Миллион единиц";
            measureUnits["661"] = "Канал";
            measureUnits["673"] = "Тысяча комплектов";
            measureUnits["698"] = "Место";
            measureUnits["699"] = "Тысяча мест";
            measureUnits["709"] = "Тысяча номеров";
            measureUnits["724"] = "Тысяча гектаров порций";
            measureUnits["729"] = "Тысяча пачек";
            measureUnits["746"] = "Промилле (0.1 процента)";
            measureUnits["751"] = "Тысяча рулонов";
            measureUnits["761"] = "Тысяча станов";
            measureUnits["762"] = "Станция";
            measureUnits["775"] = "Тысяча тюбиков";
            measureUnits["776"] = "Тысяча условных тубов";
            measureUnits["779"] = "Миллион упаковок";
            measureUnits["780"] = "Дюжина упаковок";
            measureUnits["781"] = "Сто упаковок";
            measureUnits["782"] = "Тысяча упаковок";
            measureUnits["792"] = "Человек";
            measureUnits["793"] = "Тысяча человек";
            measureUnits["794"] = "Миллион человек";
            measureUnits["808"] = "Миллион экземпляров";
            measureUnits["810"] = "Ячейка";
            measureUnits["812"] = "Ящик";
            measureUnits["836"] = "Голова";
            measureUnits["837"] = "Тысяча пар";
            measureUnits["838"] = "Миллион пар";
            measureUnits["839"] = "Комплект";
            measureUnits["840"] = "Секция";
            measureUnits["841"] = "Килограмм пероксида водорода";
            measureUnits["852"] = "Килограмм оксида калия";
            measureUnits["868"] = "Бутылка";
            measureUnits["869"] = "Тысяча бутылок";
            measureUnits["870"] = "Ампула";
            measureUnits["871"] = "Тысяча ампул";
            measureUnits["872"] = "Флакон";
            measureUnits["873"] = "Тысяча флаконов";
            measureUnits["874"] = "Тысяча тубов";
            measureUnits["875"] = "Тысяча коробок";
            measureUnits["876"] = "Условная единица";
            measureUnits["877"] = "Тысяча условных единиц";
            measureUnits["878"] = "Миллион условных единиц";
            measureUnits["879"] = "Условная штука";
            measureUnits["880"] = "Тысяча условных штук";
            measureUnits["881"] = "Условная банка";
            measureUnits["882"] = "Тысяча условных банок";
            measureUnits["883"] = "Миллион условных банок";
            measureUnits["884"] = "Условный кусок";
            measureUnits["885"] = "Тысяча условных кусков";
            measureUnits["886"] = "Миллион условных кусков";
            measureUnits["887"] = "Условный ящик";
            measureUnits["888"] = "Тысяча условных ящиков";
            measureUnits["889"] = "Условная катушка";
            measureUnits["890"] = "Тысяча условных катушек";
            measureUnits["891"] = "Условная плитка";
            measureUnits["892"] = "Тысяча условных плиток";
            measureUnits["893"] = "Условный кирпич";
            measureUnits["894"] = "Тысяча условных кирпичей";
            measureUnits["895"] = "Миллион условных кирпичей";
            measureUnits["896"] = "Семья";
            measureUnits["897"] = "Тысяча семей";
            measureUnits["898"] = "Миллион семей";
            measureUnits["899"] = "Домохозяйство";
            measureUnits["900"] = "Тысяча домохозяйств";
            measureUnits["901"] = "Миллион домохозяйств";
            measureUnits["902"] = "Ученическое место";
            measureUnits["903"] = "Тысяча ученических мест";
            measureUnits["904"] = "Рабочее место";
            measureUnits["905"] = "Тысяча рабочих мест";
            measureUnits["906"] = "Посадочное место";
            measureUnits["907"] = "Тысяча посадочных мест";
            measureUnits["908"] = "Номер";
            measureUnits["909"] = "Квартира";
            measureUnits["910"] = "Тысяча квартир";
            measureUnits["911"] = "Койка";
            measureUnits["912"] = "Тысяча коек";
            measureUnits["913"] = "Том книжного фонда";
            measureUnits["914"] = "Тысяча томов книжного фонда";
            measureUnits["915"] = "Условный ремонт";
            measureUnits["916"] = "Условный ремонт в год";
            measureUnits["918"] = "Лист авторский";
            measureUnits["920"] = "Лист печатный";
            measureUnits["921"] = "Лист учетно-издательский";
            measureUnits["922"] = "Знак";
            measureUnits["923"] = "Слово";
            measureUnits["924"] = "Символ";
            measureUnits["925"] = "Условная труба";
            measureUnits["930"] = "Тысяча пластин";
            measureUnits["937"] = "Миллион доз";
            measureUnits["949"] = "Миллион листов-оттисков";
            measureUnits["950"] = "Вагоно (машино)-день";
            measureUnits["951"] = "Тысяча вагоно (машино)-часов";
            measureUnits["952"] = "Тысяча вагоно (машино)-километров";
            measureUnits["953"] = "Тысяча место-километров";
            measureUnits["954"] = "Вагоно-сутки";
            measureUnits["955"] = "Тысяча поездо-часов";
            measureUnits["956"] = "Тысяча поездо-километров";
            measureUnits["957"] = "Тысяча тонно-миль";
            measureUnits["958"] = "Тысяча пассажиро-миль";
            measureUnits["959"] = "Автомобиле-день";
            measureUnits["960"] = "Тысяча автомобиле-тонно-дней";
            measureUnits["961"] = "Тысяча автомобиле-часов";
            measureUnits["962"] = "Тысяча автомобиле-место-дней";
            measureUnits["963"] = "Приведенный час";
            measureUnits["964"] = "Самолето-километр";
            measureUnits["965"] = "Тысяча километров";
            measureUnits["966"] = "Тысяча тоннаже-рейсов";
            measureUnits["967"] = "Миллион тонно-миль";
            measureUnits["968"] = "Миллион пассажиро-миль";
            measureUnits["969"] = "Миллион тоннаже-миль";
            measureUnits["970"] = "Миллион пассажиро-место-миль";
            measureUnits["971"] = "Кормо-день";
            measureUnits["972"] = "Центнер кормовых единиц";
            measureUnits["973"] = "Тысяча автомобиле-километров";
            measureUnits["974"] = "Тысяча тоннаже-суток";
            measureUnits["975"] = "Суго-сутки";
            measureUnits["976"] = "Штук в 20-футовом эквиваленте (ДФЭ)";
            measureUnits["977"] = "Канало-километр";
            measureUnits["978"] = "Канало-концы";
            measureUnits["979"] = "Тысяча экземпляров";
            measureUnits["980"] = "Тысяча долларов";
            measureUnits["981"] = "Тысяча тонн кормовых единиц";
            measureUnits["982"] = "Миллион тонн кормовых единиц";
            measureUnits["983"] = "Судо-сутки";
            measureUnits["984"] = "Центнеров с гектара";
            measureUnits["985"] = "Тысяча голов";
            measureUnits["986"] = "Тысяча краско-оттисков";
            measureUnits["987"] = "Миллион краско-оттисков";
            measureUnits["988"] = "Миллион условных плиток";
            measureUnits["989"] = "Человек в час";
            measureUnits["990"] = "Пассажиров в час";
            measureUnits["991"] = "Пассажиро-миля";
            measureUnits["992"] = "Килограмм силы тяги";
            // Letter codes start here, and some mix in digits, such as "E11" and "H87". They share
            // the table with the numeric codes, so one lookup serves both shapes without the
            // caller knowing which kind a line uses.
            measureUnits["AMH"] = "Ампер-час";
            measureUnits["AMP"] = "Ампер";
            measureUnits["ANN"] = "Год";
            measureUnits["ARE"] = "Ар";
            measureUnits["ASM"] = "Крепость спирта по массе";
            measureUnits["ASV"] = "Крепость спирта по объему";
            measureUnits["ATM"] = "Физическая атмосфера";
            measureUnits["ATT"] = "Техническая атмосфера";
            measureUnits["BAR"] = "Бар";
            measureUnits["BIL"] = "Биллион (триллион) штук";
            measureUnits["BQL"] = "Беккерель";
            measureUnits["CCT"] = "Грузоподъемность в метрических тоннах";
            measureUnits["CDL"] = "Кандела";
            measureUnits["CEL"] = "Градусы Цельсия";
            measureUnits["CEN"] = "100 штук";
            measureUnits["CGM"] = "Сантиграмм";
            measureUnits["CKG"] = "Кулон на килограмм";
            // The key "CLF" also appears in currencies with an unrelated meaning, and so do "COU",
            // "KGS" and "NPR". Because each table is a separate Dictionary, the text a code yields
            // depends entirely on which table the caller reads.
            measureUnits["CLF"] = "Сто листов";
            measureUnits["CMK"] = "Квадратный сантиметр";
            measureUnits["CMQ"] = "Кубический сантиметр";
            measureUnits["CMT"] = "Сантиметр";
            measureUnits["COU"] = "Кулон";
            measureUnits["CTM"] = "Метрический карат";
            measureUnits["CUR"] = "Кюри";
            measureUnits["DAA"] = "Тысяча квадратных метров";
            measureUnits["DAD"] = "Декада";
            measureUnits["DAY"] = "Дни";
            measureUnits["DEC"] = "Десятилетие";
            measureUnits["DLT"] = "Децилитр";
            measureUnits["DMK"] = "Квадратный дециметр";
            measureUnits["DMQ"] = "Кубический дециметр";
            measureUnits["DMT"] = "Дециметр";
            measureUnits["DPC"] = "Дюжина штук";
            measureUnits["DPR"] = "Дюжина пар";
            measureUnits["DRL"] = "Дюжина рулонов";
            measureUnits["DTN"] = "Центнер (метрический)";
            measureUnits["DZN"] = "Дюжина (12 штук)";
            measureUnits["E11"] = "Гигакалория";
            measureUnits["FAN"] = "Градусы по Фаренгейту";
            measureUnits["FAR"] = "Фарад";
            measureUnits["FOT"] = "Фут";
            measureUnits["FTK"] = "Квадратный фут";
            measureUnits["FTQ"] = "Кубический фут";
            measureUnits["GBQ"] = "Гигабеккерель";
            measureUnits["GFI"] = "Грамм делящихся изотопов";
            measureUnits["GRM"] = "Грамм";
            measureUnits["GRT"] = "Брутто-регистровая тонна";
            measureUnits["GWH"] = "Гигаватт-час";
            // This key and "PCE" both map to the same name, so a printed unit name cannot be
            // turned back into a single code; keep the code itself if it must be written out
            // again.
            measureUnits["H87"] = "Штука";
            measureUnits["HAR"] = "Гектар";
            measureUnits["HBA"] = "Гектобар";
            measureUnits["HBX"] = "Сто ящиков";
            measureUnits["HGM"] = "Гектограмм";
            measureUnits["HLT"] = "Гектолитр";
            measureUnits["HMQ"] = "Миллион кубических метров";
            measureUnits["HPA"] = "Гектолитр чистого (100%) спирта";
            measureUnits["HTZ"] = "Герц";
            measureUnits["HUR"] = "Час";
            measureUnits["INH"] = "Дюйм";
            measureUnits["INK"] = "Квадратный дюйм";
            measureUnits["INQ"] = "Кубический дюйм";
            measureUnits["JOU"] = "Джоуль";
            measureUnits["KBA"] = "Килобар";
            measureUnits["KEL"] = "Кельвин";
            measureUnits["KGM"] = "Килограмм";
            measureUnits["KGS"] = "Килограмм в секунду";
            measureUnits["KHZ"] = "Килогерц";
            measureUnits["KJO"] = "Килоджоуль";
            measureUnits["KMH"] = "Километр в час";
            measureUnits["KMK"] = "Квадратный километр";
            measureUnits["KMQ"] = "Килограмм на кубический метр";
            measureUnits["KMT"] = "Километр";
            measureUnits["KNI"] = "Килограмм азота";
            measureUnits["KNT"] = "Узел (миля/ч)";
            measureUnits["KPA"] = "Килопаскаль";
            measureUnits["KPH"] = "Килограмм гидроксида калия";
            measureUnits["KPP"] = "Килограмм пятиокиси фосфора";
            measureUnits["KSD"] = "Килограмм 90%-ного сухого вещества";
            measureUnits["KSH"] = "Килограмм гидроксида натрия";
            measureUnits["KTM"] = "Километр";
            measureUnits["KTN"] = "Килотонна";
            measureUnits["KUR"] = "Килограмм урана";
            measureUnits["KVA"] = "Киловольт-ампер";
            measureUnits["KVR"] = "Киловар";
            measureUnits["KVT"] = "Киловольт";
            measureUnits["KWH"] = "Киловатт-час";
            measureUnits["KWT"] = "Киловатт";
            measureUnits["LBR"] = "Фунт";
            measureUnits["LEF"] = "Лист";
            measureUnits["LPA"] = "Литр чистого (100%) спирта";
            measureUnits["LTR"] = "Литр (кубический дециметр)";
            measureUnits["LUM"] = "Люмен";
            measureUnits["LUX"] = "Люкс";
            measureUnits["MAL"] = "Мегалитр";
            measureUnits["MAM"] = "Мегаметр";
            measureUnits["MAW"] = "Мегаватт";
            measureUnits["MBE"] = "Тысяча стандартных условных кирпичей";
            measureUnits["MBR"] = "Миллибар";
            measureUnits["MCU"] = "Милликюри";
            measureUnits["MGM"] = "Миллиграмм";
            measureUnits["MHZ"] = "Мегагерц";
            measureUnits["MIL"] = "Тысяча штук";
            measureUnits["MIN"] = "Минута";
            measureUnits["MIO"] = "Миллион штук";
            measureUnits["MLD"] = "Миллиард штук";
            measureUnits["MLT"] = "Миллилитр";
            measureUnits["MMK"] = "Квадратный миллиметр";
            measureUnits["MMQ"] = "Кубический миллиметр";
            measureUnits["MMT"] = "Миллиметр";
            measureUnits["MON"] = "Месяц";
            measureUnits["MPA"] = "Мегапаскаль";
            measureUnits["MQH"] = "Кубическим метр в час";
            measureUnits["MQS"] = "Кубический метр в секунду";
            measureUnits["MSK"] = "Метр на секунду в квадрате";
            measureUnits["MTK"] = "Квадратный метр";
            measureUnits["MTQ"] = "Кубический метр";
            measureUnits["MTR"] = "Метр";
            measureUnits["MTS"] = "Метр в секунду";
            measureUnits["MVA"] = "Мегавольт-ампер";
            measureUnits["MWH"] = "Мегаватт-час";
            measureUnits["NAR"] = "Изделие";
            measureUnits["NBB"] = "Бобина";
            measureUnits["NCL"] = "Элемент";
            measureUnits["NEW"] = "Ньютон";
            measureUnits["NMI"] = "Морская миля";
            measureUnits["NMP"] = "Упаковка";
            measureUnits["NPL"] = "Посылка";
            measureUnits["NPR"] = "Пара";
            measureUnits["NPT"] = "Часть";
            measureUnits["NRL"] = "Рулон";
            measureUnits["OHM"] = "Ом";
            measureUnits["ONZ"] = "Унция";
            // The keys "P1" and "PR" are only two characters long, so codes in this table have no
            // fixed length; padding or truncating input to three characters would make these
            // entries unreachable.
            measureUnits["P1"] = "%";
            measureUnits["PAL"] = "Паскаль";
            measureUnits["PCE"] = "Штука";
            measureUnits["PR"] = "Пара";
            measureUnits["QAN"] = "Квартал";
            measureUnits["RPM"] = "Оборот в минуту";
            measureUnits["RPS"] = "Оборот в секунду";
            measureUnits["SAN"] = "Полугодие";
            measureUnits["SCO"] = "Два десятка";
            measureUnits["SEC"] = "Секунда";
            measureUnits["SET"] = "Набор";
            measureUnits["SIE"] = "Сименс";
            measureUnits["TAH"] = "Тысяча ампер-час";
            measureUnits["TNE"] = "Метрическая тонна";
            measureUnits["TPR"] = "Десять пар";
            measureUnits["TQD"] = "Тысяча кубических метров в сутки";
            measureUnits["TRL"] = "Квинтильон штук";
            measureUnits["TSD"] = "Тонна 90%-ного сухого вещества";
            measureUnits["TSH"] = "Тонна пара в час";
            measureUnits["VLT"] = "Вольт";
            measureUnits["WEB"] = "Вебер";
            measureUnits["WEE"] = "Неделя";
            measureUnits["WHR"] = "Ватт-час";
            measureUnits["WTT"] = "Ватт";
            measureUnits["YDK"] = "Квадратный ярд";
            measureUnits["YDQ"] = "Кубический ярд";
            measureUnits["YRD"] = "Ярд";
        }

        /// <summary>
        /// Fills the offer-type table with the empty code and two four-letter codes. Any other
        /// code, including lower-case forms of these two, is absent after the call.
        /// </summary>
        public static void FillOfferTypes()
        {
            offerTypes[""] = "";
            // Values are lower-case Russian words and are returned exactly as written; any
            // capitalisation for display has to happen outside this table.
            offerTypes["PROD"] = "товар";
            offerTypes["CONT"] = "тара";
        }

        /// <summary>
        /// Writes one entry per two-letter country code, with names only. Like the other Fill
        /// methods it overwrites rather than adds, so a repeated call leaves the table unchanged.
        /// </summary>
        public static void FillCountries()
        {
            countries[""] = "";
            // Entries from here through the "JP" entry are ordered by their Russian names, and the
            // entries after that are appended outside this order. The order has no effect on
            // lookups, since Dictionary finds keys by hash.
            countries["AU"] = "Австралия";
            countries["AT"] = "Австрия";
            countries["AZ"] = "Азербайджан";
            countries["AL"] = "Албания";
            countries["DZ"] = "Алжир";
            countries["AS"] = "Американское Самоа";
            countries["AO"] = "Ангола";
            countries["AD"] = "Андорра";
            countries["AG"] = "Антигуа и Барбуда";
            countries["AR"] = "Аргентина";
            countries["AM"] = "Армения";
            countries["AF"] = "Афганистан";
            countries["BS"] = "Багамские Острова";
            countries["BD"] = "Бангладеш";
            countries["BB"] = "Барбадос";
            countries["BH"] = "Бахрейн";
            countries["BY"] = "Беларусь";
            countries["BZ"] = "Белиз";
            countries["BE"] = "Бельгия";
            countries["BJ"] = "Бенин";
            countries["BG"] = "Болгария";
            countries["BO"] = "Боливия";
            countries["BA"] = "Босния и Герцеговина";
            countries["BW"] = "Ботсвана";
            countries["BR"] = "Бразилия";
            countries["BN"] = "Бруней";
            countries["BF"] = "Буркина Фасо";
            countries["BI"] = "Бурунди";
            countries["BT"] = "Бутан";
            countries["VA"] = "Ватикан";
            countries["GB"] = "Великобритания";
            countries["HU"] = "Венгрия";
            countries["VE"] = "Венесуэла";
            countries["TP"] = "Восточный Тимор";
            countries["VN"] = "Вьетнам";
            countries["GA"] = "Габон";
            countries["HT"] = "Гаити";
            countries["GY"] = "Гайана";
            countries["GM"] = "Гамбия";
            countries["GH"] = "Гана";
            countries["GT"] = "Гватемала";
            countries["GN"] = "Гвинея";
            countries["GW"] = "Гвинея-Бисау";
            countries["DE"] = "Германия";
            countries["HN"] = "Гондурас";
            countries["HK"] = "Гонконг";
            countries["GD"] = "Гренада";
            countries["GL"] = "Гренландия";
            countries["GR"] = "Греция";
            countries["GE"] = "Грузия";
            countries["DK"] = "Дания";
            countries["CD"] = "Демократическая Республика Конго";
            countries["DJ"] = "Джибути";
            countries["DM"] = "Доминика";
            countries["DO"] = "Доминиканская Республика";
            countries["EG"] = "Египет";
            countries["ZM"] = "Замбия";
            countries["EH"] = "Западная Сахара";
            countries["ZW"] = "Зимбабве";
            countries["IL"] = "Израиль";
            countries["IN"] = "Индия";
            countries["ID"] = "Индонезия";
            countries["JO"] = "Иордания";
            countries["IQ"] = "Ирак";
            countries["IR"] = "Иран";
            countries["IE"] = "Ирландия";
            countries["IS"] = "Исландия";
            countries["ES"] = "Испания";
            countries["IT"] = "Италия";
            countries["YE"] = "Йемен";
            countries["CV"] = "Кабо-Верде";
            countries["KZ"] = "Казахстан";
            countries["KH"] = "Камбоджа";
            countries["CM"] = "Камерун";
            countries["CA"] = "Канада";
            countries["QA"] = "Катар";
            countries["KE"] = "Кения";
            countries["CY"] = "Кипр";
            countries["KI"] = "Кирибати";
            countries["CN"] = "Китай";
            countries["CO"] = "Колумбия";
            countries["KM"] = "Коморские острова";
            countries["CR"] = "Коста-Рика";
            countries["CI"] = "Кот-д'Ивуар";
            countries["CU"] = "Куба";
            countries["KW"] = "Кувейт";
            countries["KG"] = "Кыргызстан";
            countries["LA"] = "Лаос";
            countries["LV"] = "Латвия";
            countries["LS"] = "Лесото";
            countries["LR"] = "Либерия";
            countries["LB"] = "Ливан";
            countries["LY"] = "Ливия";
            countries["LT"] = "Литва";
            countries["LI"] = "Лихтенштейн";
            countries["LU"] = "Люксембург";
            countries["MU"] = "Маврикий";
            countries["MR"] = "Мавритания";
            countries["MG"] = "Мадагаскар";
            countries["YT"] = "Майотта";
            countries["MO"] = "Макао";
            countries["MK"] = "Македония";
            countries["MW"] = "Малави";
            countries["MY"] = "Малайзия";
            countries["ML"] = "Мали";
            countries["MV"] = "Мальдивы";
            countries["MT"] = "Мальта";
            countries["MA"] = "Марокко";
            countries["MQ"] = "Мартиника";
            countries["MH"] = "Маршалловы Острова";
            countries["MX"] = "Мексика";
            countries["MZ"] = "Мозамбик";
            countries["MD"] = "Молдова";
            countries["MC"] = "Монако";
            countries["MN"] = "Монголия";
            countries["MM"] = "Мьянма";
            countries["NA"] = "Намибия";
            countries["NP"] = "Непал";
            countries["NE"] = "Нигер";
            countries["NG"] = "Нигерия";
            countries["NL"] = "Нидерланды";
            countries["NI"] = "Никарагуа";
            countries["NZ"] = "Новая Зеландия";
            countries["NO"] = "Норвегия";
            countries["AE"] = "ОАЭ";
            countries["OM"] = "Оман";
            countries["SH"] = "Остров Святой Елены";
            countries["CK"] = "Острова Кука";
            countries["PK"] = "Пакистан";
            countries["PS"] = "Палестина";
            countries["PA"] = "Панама";
            countries["PG"] = "Папуа Новая Гвинея";
            countries["PY"] = "Парагвай";
            countries["PE"] = "Перу";
            countries["PL"] = "Польша";
            countries["PT"] = "Португалия";
            // The key "PR" also appears in measureUnits; the tables never consult each other, so
            // no clash arises.
            countries["PR"] = "Пуэрто-Рико";
            countries["CG"] = "Республика Конго";
            countries["RU"] = "Россия";
            countries["RW"] = "Руанда";
            countries["RO"] = "Румыния";
            countries["SV"] = "Сальвадор";
            countries["WS"] = "Самоа";
            countries["SM"] = "Сан-Марино";
            countries["ST"] = "Сан-Томе и Принсипи";
            countries["SA"] = "Саудовская Аравия";
            countries["SZ"] = "Свазиленд";
            countries["KP"] = "Северная Корея";
            countries["SC"] = "Сейшелы";
            countries["SN"] = "Сенегал";
            countries["VC"] = "Сент-Винсент и Гренадины";
            countries["KN"] = "Сент-Китс и Невис";
            countries["LC"] = "Сент-Люсия";
            countries["RS"] = "Сербия";
            countries["SG"] = "Сингапур";
            countries["SY"] = "Сирия";
            countries["SK"] = "Словакия";
            countries["SI"] = "Словения";
            countries["SO"] = "Сомали";
            countries["SD"] = "Судан";
            countries["SR"] = "Суринам";
            countries["US"] = "США";
            countries["SL"] = "Сьерра-Леоне";
            countries["TJ"] = "Таджикистан";
            countries["TH"] = "Таиланд";
            countries["TW"] = "Тайвань";
            countries["TZ"] = "Танзания";
            countries["TG"] = "Того";
            countries["TO"] = "Тонга";
            countries["TT"] = "Тринидад и Тобаго";
            countries["TN"] = "Тунис";
            countries["TM"] = "Туркменистан";
            countries["TR"] = "Турция";
            countries["UG"] = "Уганда";
            countries["UZ"] = "Узбекистан";
            countries["UA"] = "Украина";
            countries["UY"] = "Уругвай";
            countries["FJ"] = "Фиджи";
            countries["PH"] = "Филиппины";
            countries["FI"] = "Финляндия";
            countries["FK"] = "Фолклендские острова";
            countries["FR"] = "Франция";
            countries["GF"] = "Французская Гвиана";
            countries["PF"] = "Французская Полинезия";
            countries["HR"] = "Хорватия";
            countries["CF"] = "Центрально-Африканская Республика";
            countries["TD"] = "Чад";
            countries["ME"] = "Черногория";
            countries["CZ"] = "Чехия";
            countries["CL"] = "Чили";
            countries["CH"] = "Швейцария";
            countries["SE"] = "Швеция";
            countries["LK"] = "Шри-Ланка";
            countries["EC"] = "Эквадор";
            countries["GQ"] = "Экваториальная Гвинея";
            countries["ER"] = "Эритрея";
            countries["EE"] = "Эстония";
            countries["ET"] = "Эфиопия";
            countries["KR"] = "Южная Корея";
            countries["ZA"] = "Южно-Африканская Республика";
            countries["JM"] = "Ямайка";
            countries["JP"] = "Япония";
            // The remaining entries, mostly territories and islands, follow the alphabetical
            // block. A new entry works the same wherever it is placed in the method, but a key
            // written twice keeps only the later value, because the indexer overwrites without
            // warning.
            countries["GP"] = "Гваделупа";
            countries["AQ"] = "Антарктида";
            countries["AI"] = "Ангилья";
            countries["AW"] = "Аруба";
            countries["BM"] = "Бермудские острова";
            countries["IO"] = "Британская территория в Индийском океане";
            countries["VU"] = "Вануату";
            countries["VG"] = "Виргинские острова, Британские";
            countries["VI"] = "Виргинские острова, США";
            countries["GI"] = "Гибралтар";
            countries["GU"] = "Гуам";
            countries["KY"] = "Кайман";
            countries["CC"] = "Кокосовые (Килинг) острова";
            countries["UM"] = "Малые Тихоокеанские острова США";
            countries["FM"] = "Микронезия";
            countries["MS"] = "Монтсеррат";
            countries["NR"] = "Науру";
            countries["AN"] = "Нидерландские Антилы";
            countries["NU"] = "Ниуэ";
            countries["NC"] = "Новая Каледония";
            countries["NF"] = "Норфолк";
            countries["BV"] = "Остров Буве";
            countries["CX"] = "Остров Рождества";
            countries["TC"] = "Теркс и Кайкос";
            countries["PW"] = "Палау";
            countries["PN"] = "Питкэрн";
            countries["RE"] = "Реюньон";
            countries["MP"] = "Северные Марианские острова";
            countries["PM"] = "Сен-Пьер и Микелон";
            countries["SB"] = "Соломоновы острова";
            countries["TK"] = "Токелау (Юнион)";
            countries["TV"] = "Тувалу";
            countries["WF"] = "Уоллис и Футуна";
            countries["FO"] = "Фареррские острова";
            countries["TF"] = "Французские Южные территории";
            countries["HM"] = "Херд и Макдональд";
            countries["SJ"] = "Шпицберген и Ян-Майен";
            countries["YU"] = "Югославия";
            countries["GS"] = "Южная Георгия и Южные Сандвичевы острова";
        }

        /// <summary>
        /// Writes the certificate and declaration types. Keys range from three letters, like "SBY",
        /// to seven, like "SMEDEEU", so callers cannot assume a fixed code width. Each key is
        /// independent; no part of a key is interpreted anywhere in this class.
        /// </summary>
        public static void FillCertificateTypes()
        {
            // As in the other code tables, the empty code yields empty text.
            certificateTypes[""] = "";
            certificateTypes["SBY"] = "Сертификат соответствия на продукцию РБ";
            certificateTypes["DBY"] = "Декларация о соответствии на продукцию РБ";
            certificateTypes["SCU"] = "Сертификат соответствия ТС";
            certificateTypes["DCU"] = "Декларация о соответствии ТС";
            certificateTypes["SRCU"] = "Сертификат соответствия требованиям ТС";
            certificateTypes["DRCU"] = "Декларация о соответствии требованиям ТС";
            certificateTypes["HGRB"] = "Удостоверение о ГГР РБ";
            certificateTypes["SGR"] = "Свидетельство о гос. регистрации ТС";
            certificateTypes["SMEDBY"] = "Регистрационное удостоверение лекарственного средства РБ";
            certificateTypes["SMEDEEU"] = "Регистрационное удостоверение лекарственного средства ЕАЭС";
            // This value is much longer than the others. The table imposes no length limit on
            // values, so whatever displays them receives this full text.
            certificateTypes["PSALEBY"] = "Разрешение на реализацию и (или) медицинское применение незарегистрированных изделий (или образцов) медицинского назначения и медицинской техники";
            certificateTypes["RTESTBY"] = "Протокол испытаний лекарственного средства";
            certificateTypes["DRBY"] = "Декларация о соответствии требованиям технического регламента РБ";
        }

        /// <summary>
        /// Fills two tables at once: field names to Russian headings, and a few field names to
        /// widths. It returns the waybillAttributes object itself rather than a copy, so a caller
        /// that changes the returned dictionary changes the shared field too. Unlike the code
        /// tables, neither table receives an empty-key entry.
        /// </summary>
        public static Dictionary<string, string> FillWaybillAttributes()
        {
            // Keys are field names written exactly as shown. A field name missing from this list,
            // or spelt with different case, is not found, and the indexer then throws
            // KeyNotFoundException.
            waybillAttributes["LineItemNumber"] = "№ п/п";
            // The heading here is the Latin-letter string "GTIN", so values in this table need not
            // be Russian words.
            waybillAttributes["LineItemID"] = "GTIN";
            waybillAttributes["LineItemName"] = "Наименование товара";
            waybillAttributes["LineItemQuantityUOM"] = "Ед. измерения";
            waybillAttributes["LineItemQuantityUOMCode"] = "Ед. измерения (код)";
            // The table stores headings only. It holds no values, order or formatting for the
            // columns, so column order on a printout cannot come from this Dictionary, whose
            // enumeration order is not guaranteed.
            waybillAttributes["QuantityDespatched"] = "Количество";
            waybillAttributes["LineItemPrice"] = "Цена";
            waybillAttributes["LineItemAmountWithoutCharges"] = "Стоимость";
            waybillAttributes["TaxRate"] = "Ставка НДС";
            waybillAttributes["LineItemAmountCharges"] = "Сумма НДС";
            waybillAttributes["LineItemAmount"] = "Стоимость с НДС";
            waybillAttributes["DespatchUnitQuantityDespatched"] = "Кол-во грузовых мест";
            waybillAttributes["GrossWeightValue"] = "Масса груза";
            waybillAttributes["LineItemBuyerID"] = "Код покупателя";
            waybillAttributes["LineItemSupplierID"] = "Код поставщика";
            waybillAttributes["CountryOfOrigin"] = "Страна производства";
            waybillAttributes["BestBeforeDate"] = "Срок реализации";
            // The key "SGBY01" is used exactly as written, like every other key, and it also has a
            // width entry below.
            waybillAttributes["SGBY01"] = "Сертификаты";
            waybillAttributes["TotalAmountExcise"] = "Итого сумма акциза";
            waybillAttributes["LineItemAmountExcise"] = "Сумма акциза";
            waybillAttributes["ManufacturerPrice"] = "Цена изготовителя";
            waybillAttributes["BulkDiscountRate"] = "Оптовая скидка, %";
            waybillAttributes["DiscountRate"] = "Скидка, %";
            waybillAttributes["LineItemExtraField"] = "Дополнительные поля";
            // This is the last heading. A field added to this list without a matching width entry
            // below simply has no width, and any code reading attributesWidth has to cope with
            // that, as it already must for most fields.
            waybillAttributes["AdditionalInformation"] = "Примечание";

            // Only six fields get widths. Their total is 5 + 15 + 25 + 35 + 35 + 35 = 150. Any
            // other field, such as "LineItemPrice", has no entry and must be handled by the caller
            // through TryGetValue or a default. The integer literals convert implicitly to double.
            attributesWidth["LineItemNumber"] = 5;
            attributesWidth["LineItemID"] = 15;
            attributesWidth["LineItemName"] = 25;
            // The three widest fields share a width of 35, which is seven times the 5 given to the
            // line-number field.
            attributesWidth["SGBY01"] = 35;
            attributesWidth["LineItemExtraField"] = 35;
            attributesWidth["AdditionalInformation"] = 35;

            // Returning the field lets a caller use the result directly, while FillDictionaries
            // ignores it and relies on the field; both see the same object.
            return waybillAttributes;
        }
    }
}
