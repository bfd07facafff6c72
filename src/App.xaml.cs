/*
 * Loads a language-specific XAML resource dictionary by name and merges it into the application's
 * resources so later resource lookups can find its entries.
 */
using Common;
using System;
using System.Windows;

namespace OPC.FendaFen
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// 语言
        /// </summary>
        /// <param name="Language"></param>
        public static void ChangeLanguage(String Language)
        {
            string languagePath = string.Format("Resources/Resources.{0}.xaml", Language);//如:('.en-US.xaml' '.zh-CN.xaml' '.ko-KR.xaml')
            Uri languageUri = new Uri(languagePath, UriKind.RelativeOrAbsolute);
            ResourceDictionary languageData = new ResourceDictionary();
            languageData.Source = languageUri;
            // Each call adds a dictionary and removes none. WPF searches merged dictionaries from
            // last to first, so the newest language wins on duplicate keys.
            Current.Resources.MergedDictionaries.Add(languageData);
        }
    }

}
