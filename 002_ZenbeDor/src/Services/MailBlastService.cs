/*
 * Builds partner-specific mail messages from templates, creates an SMTP client from INI settings,
 * and loads and saves message templates in SQLite. BuildMessage and GetMailer do not touch the
 * database. Each template method opens its own connection through DAOHelper.GetDB and closes it in
 * a finally block, so no connection is shared between calls. Query text comes from Queries
 * constants, filled in with String.Format. GetPartnersByRule passes its work to a fresh
 * ManagePartnersService.
 */
using ZenbeDor.Common;
using ZenbeDor.Model;
using ZenbeDor.Services;
using ZenbeDor.Services.Google;
using ZenbeDor.Services.Links;
using ZenbeDor.Services.PageRank;
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using ZenbeDor.Services.DAO;
using FendeNor.Utils;
using FendeNor.Utils.Email;
using Finisar.SQLite;
using Message = FendeNor.Utils.Email.Message;

namespace ZenbeDor.Services
{
    public class MailBlastService
    {
        /// <summary>
        /// Subject and body are parsed by separate TemplateProcessor instances built for the same
        /// partner, so placeholders in both resolve against that partner. None of the ref
        /// parameters is reassigned here, so callers see their variables unchanged.
        /// </summary>
        public Message BuildMessage(ref string subject, ref string body, ref string from, ref Partner partner)
        {
            TemplateProcessor subjProc = new TemplateProcessor(subject, partner);
            TemplateProcessor bodyProc = new TemplateProcessor(body, partner);

            string subjParsed = subjProc.Parse();
            string bodyParsed = bodyProc.Parse();

            Message message = new Message();
            message.From = from;

			// A non-empty partner name gives the display form "Name <Email>"; without one, To
			// holds the bare address.
			if (BaseUtils.isNotEmpty(partner.Name))
			{
                message.To = partner.Name + " <" + partner.Email + ">";
            } else 
			{
                message.To = partner.Email;
            }            
            message.Subject = subjParsed;
            message.Body = bodyParsed;
            // The charset is fixed, whatever characters the template or partner data contain.
            message.Charset = "iso-8859-1";
			return message;
        }

        /// <summary>
        /// Every setting comes from the "smtp" section of the INI file. A new client is built on
        /// each call.
        /// </summary>
        public SmtpClient GetMailer()
		{
            string smtpServer = AppSettings.Ini.IniReadValue("smtp", "server");
            string smtpPort = AppSettings.Ini.IniReadValue("smtp", "port");
            int smtpPortInt = 25;
            // An empty port falls back to 25. A non-numeric value makes Int32.Parse throw, so no
            // client is returned.
            if (BaseUtils.isNotEmpty(smtpPort))
            {
                smtpPortInt = Int32.Parse(smtpPort);
            }
            string smtpCT = AppSettings.Ini.IniReadValue("smtp", "connectionType");
            string smtpUser = AppSettings.Ini.IniReadValue("smtp", "user");
            // The password is stored in protected form and turned back into plain text here.
            // CrypterTest shows that an empty stored value stays empty.
            string smtpPassword = Crypter.UnprotectData(AppSettings.Ini.IniReadValue("smtp", "password"));
            // The connection type is stored as an integer and defaults to REGULAR when absent.
            // Enum.ToObject does not check the value, so an integer with no matching
            // ConnectionTypes member is passed on unchanged.
            ConnectionTypes smtpConnectionType = (ConnectionTypes)Enum.ToObject(typeof(ConnectionTypes), BaseUtils.isNotEmpty(smtpCT) ? Int32.Parse(smtpCT) : (int)ConnectionTypes.REGULAR);

            return new SmtpClient(smtpServer, smtpPortInt, smtpUser, smtpPassword, smtpConnectionType); ;
        }

        public ArrayList GetPartnersByRule(String rule)
        {
            return ServiceManager.getManagePartnersService().GetPartnersByRule(rule);
        }

        /// <summary>
        /// The select fills a disconnected DataSet. Its rows can still be edited after the
        /// connection closes, which is why the title clean-up runs after the finally block.
        /// </summary>
        public DataTable GetTemplates()
        {
            SQLiteConnection connection = DAOHelper.GetDB();
            DataSet templatesDS = new DataSet();

            try
            {                
                SQLiteCommand command = connection.CreateCommand();                
                command.CommandText = Queries.MB_TEMPLATES_SELECT_QUERY_LIGHT;

                //execute
                IDbDataAdapter da = new SQLiteDataAdapter(command);
                da.Fill(templatesDS);
            }
            finally
            {
                connection.Close();
            }
            for (int i = 0; i < templatesDS.Tables[0].Rows.Count; i++)
            {
                // Each title goes through PrepareTextFromDb. A value that is not a string turns
                // into null through the as cast.
                templatesDS.Tables[0].Rows[i]["title"] = DAOHelper.PrepareTextFromDb(templatesDS.Tables[0].Rows[i]["title"] as String);
            }
            return templatesDS.Tables[0];
        }

        /// <summary>
        /// Returns null when no row matches. If several rows match, only the first is used.
        /// </summary>
        public Template FindTemplateById(int id)
        {
            Template template = null;
            SQLiteConnection connection = DAOHelper.GetDB();

            try
            {                
                SQLiteCommand command = connection.CreateCommand();                
                command.CommandText = String.Format(Queries.MB_TEMPLATES_FIND_QUERY, id);

                //execute
                IDbDataAdapter da = new SQLiteDataAdapter(command);                
                DataSet result = new DataSet();
                da.Fill(result);
                if (result.Tables[0].Rows.Count > 0)
                {
                    DataRow row = result.Tables[0].Rows[0];
                    template = new Template(row);
                }
            }
            finally
            {
                connection.Close();
            }
            return template;
        }

		/// <summary>
		/// Same lookup pattern as FindTemplateById, but with no key. The first row of the
		/// notification template query wins, and null means none is stored.
		/// </summary>
		public Template FindNotifTemplate()
		{
			Template template = null;
			SQLiteConnection connection = DAOHelper.GetDB();
			
			try
			{                
                SQLiteCommand command = connection.CreateCommand();                
                command.CommandText = String.Format(Queries.MB_NOTYTEMPLATES_SELECT_QUERY);

                //execute
                IDbDataAdapter da = new SQLiteDataAdapter(command);                
                DataSet result = new DataSet();
                da.Fill(result);
                if (result.Tables[0].Rows.Count > 0)
                {
                    DataRow row = result.Tables[0].Rows[0];
                    template = new Template(row);
                }
			}
			finally
			{
				connection.Close();
			}
			return template;
		}
        
        /// <summary>
        /// IsNew chooses between insert and update. For an update, the template's fields are
        /// followed by its Id as the last format argument. With three fields, the update query must
        /// refer to the Id as {3}.
        /// </summary>
        public void SaveTemplate(Template template)
		{
            SQLiteConnection connection = DAOHelper.GetDB();

            SQLiteCommand command = connection.CreateCommand();
            try
            {
                if (template.IsNew())
                {
                    command.CommandText = String.Format(Queries.MB_TEMPLATES_INSERT_QUERY, template.ToArray());
                    command.ExecuteNonQuery();
                } else
                {
                    Object[] fields = template.ToArray();
                    ArrayList list = new ArrayList(fields);

                    list.Add(template.Id);
                    command.CommandText = String.Format(Queries.MB_TEMPLATES_UPDATE_QUERY, list.ToArray());
                    command.ExecuteNonQuery();
                }
            }
            finally
            {
                connection.Close();
            }
        }
        
        /// <summary>
        /// Mirrors SaveTemplate but uses the notification template insert and update queries. The
        /// Id is again appended after the fields for an update.
        /// </summary>
        public void SaveNotifTemplate(Template template)
        {
            SQLiteConnection connection = DAOHelper.GetDB();

            SQLiteCommand command = connection.CreateCommand();
            try
            {
                if (template.IsNew())
                {
                    command.CommandText = String.Format(Queries.MB_NOTIFTEMPLATES_INSERT_QUERY, template.ToArray());
                    command.ExecuteNonQuery();
                }
                else
                {
                    Object[] fields = template.ToArray();
                    ArrayList list = new ArrayList(fields);

                    list.Add(template.Id);
                    command.CommandText = String.Format(Queries.MB_NOTIFTEMPLATES_UPDATE_QUERY, list.ToArray());
                    command.ExecuteNonQuery();
                }
            }
            finally
            {
                connection.Close();
            }
        }
        
        /// <summary>
        /// Deletes by id through the template remove query. An id that matches nothing does not
        /// raise an error here.
        /// </summary>
        public void removeTemplate(int id)
        {
            SQLiteConnection connection = DAOHelper.GetDB();

            try
            {
                SQLiteCommand command = connection.CreateCommand();
                command.CommandText = String.Format(Queries.MB_TEMPLATES_REMOVE_QUERY, id);
                command.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }
    }
}
