/*
 * Shared page helpers. AccessRule restricts back-office pages by client address, and XmlToTable
 * parses an XML string into a DataSet.
 */
using System.Configuration;
using System.Data;
using System.IO;
using System.Web;

namespace EvreTix.Common
{
    public static class function
    {
        /// <summary>
        /// 后台访问规则：AccessRule 列出允许的客户端地址前缀（逗号分隔），为空时不限制
        /// </summary>
        public static void AccessRule()
        {
            string rule = ConfigurationManager.AppSettings["AccessRule"];
            if (string.IsNullOrEmpty(rule))
            {
                return;
            }
            HttpContext context = HttpContext.Current;
            string ip = context.Request.UserHostAddress ?? "";
            foreach (string prefix in rule.Split(','))
            {
                // Matching is a plain string prefix: the entry "192.168.1" also admits
                // 192.168.10.5. Blank entries left by extra commas are skipped. A request that
                // matches no entry gets 403.
                if (prefix.Trim() != "" && ip.StartsWith(prefix.Trim()))
                {
                    return;
                }
            }
            context.Response.StatusCode = 403;
            context.Response.Write("禁止访问");
            context.Response.End();
        }

        public static DataSet XmlToTable(string xml)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(new StringReader(xml));
            return ds;
        }
    }
}
