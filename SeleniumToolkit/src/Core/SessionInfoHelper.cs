/*
 * Copies browser, base URL and timeout overrides from test attributes onto an ISessionInfo, taking
 * them either from a fixture class's attribute or from a test method's attribute.
 */
using System;
using System.Linq;
using System.Reflection;
using Selenium;

namespace SeleniumToolkit.Core
{
    public class SessionInfoHelper
    {
         public static void CopyAttributes(ISessionInfo info, Type type)
         {
             // Inherited attributes are included here, unlike the method lookup below;
             // SingleOrDefault yields null when none is present and throws if more than one is
             // found.
             WebFixtureAttribute webFixtureAttribute = type.GetCustomAttributes(true)
                                                           .OfType<WebFixtureAttribute>()
                                                           .SingleOrDefault();
             CopyAttributes(info, webFixtureAttribute);
         }

        public static void CopyAttributes(ISessionInfo info, MethodInfo method)
        {
            WebTestAttribute webTestAttribute = method.GetCustomAttributes(false)
                                                      .OfType<WebTestAttribute>()
                                                      .SingleOrDefault();

            CopyAttributes(info, webTestAttribute);
        }

        /// <summary>
        /// Only values the attribute actually sets overwrite info, so applying a fixture attribute
        /// and then a method attribute keeps fixture values wherever the method one sets nothing.
        /// </summary>
        private static void CopyAttributes(ISessionInfo info, WebTestAttribute attribute)
        {
            if (attribute == null)
                return;

            if (attribute.BaseUrl != null)
            {
                info.BaseUrl = attribute.BaseUrl;
            }
            if (attribute.DefaultBrowser != null)
            {
                info.DefaultBrowser = attribute.DefaultBrowser;
            }
            // Zero or negative means unset; a timeout of 30000 becomes the string "30000".
            if (attribute.Timeout > 0)
            {
                info.Timeout = attribute.Timeout.ToString();
            }
        }
    }
}
