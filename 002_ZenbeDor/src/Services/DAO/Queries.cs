namespace ZenbeDor.Services.DAO
{
    /// <summary>
    /// SQL of the services, in String.Format form: the placeholders take the arguments in the
    /// order the calling service passes them; text arrives quoted by DAOHelper.PrepareText, or
    /// as the @parameters a query names.
    /// </summary>
    public class Queries
    {
        // partners and categories (ManagePartnersService)
        public const string MP_RULE_QUERY = "SELECT * FROM partner WHERE {0}";
        public const string MP_SELECT_QUERY = "SELECT * FROM partner ORDER BY id";
        public const string MP_FIND_QUERY = "SELECT * FROM partner WHERE id = {0}";
        /// <summary>
        /// {2} to {6} sit inside quotes and need DAOHelper.PrepareText; {0}, {1}, {7} and {8} go in
        /// unquoted and must be numbers.
        /// </summary>
        public const string MP_INSERT_QUERY = "INSERT INTO partner (category_id, user_website_id, name, email, site, title, description, pr, status) VALUES ({0}, {1}, '{2}', '{3}', '{4}', '{5}', '{6}', {7}, {8})";
        /// <summary>
        /// Arguments in insert order, with the partner id last as {9}.
        /// </summary>
        public const string MP_UPDATE_QUERY = "UPDATE partner SET category_id = {0}, user_website_id = {1}, name = '{2}', email = '{3}', site = '{4}', title = '{5}', description = '{6}', pr = {7}, status = {8} WHERE id = {9}";
        public const string MP_REMOVE_QUERY = "DELETE FROM partner WHERE id = {0}";
        public const string MP_COUNT_ALL_QUERY = "SELECT COUNT(*) FROM partner";
        /// <summary>
        /// A partner counts as new while its status is 0.
        /// </summary>
        public const string MP_COUNT_NEW_QUERY = "SELECT COUNT(*) FROM partner WHERE status = 0";
        public const string MP_SELECT_ALLCAT_QUERY = "SELECT id, name FROM category ORDER BY id";
        /// <summary>
        /// Every category except the one named 'Common'.
        /// </summary>
        public const string MP_SELECT_CATEXCEPT_QUERY = "SELECT id, name FROM category WHERE name <> 'Common' ORDER BY id";
        public const string MP_INSERT_CAT_QUERY = "INSERT INTO category (name) VALUES ('{0}')";
        public const string MP_UPDATE_CAT_QUERY = "UPDATE category SET name = '{0}' WHERE id = {1}";
        public const string MP_REMOVE_CAT_QUERY = "DELETE FROM category WHERE id = {0}";

        // saved searches (SearchPartnersService)
        public const string SR_INSERT_QUERY = "INSERT INTO search_result (title, created) VALUES ('{0}', '{1}')";
        /// <summary>
        /// Gives the rowid of the last insert on the same connection, so it must run on the
        /// connection that ran SR_INSERT_QUERY, before any other insert there.
        /// </summary>
        public const string SR_LAST_INSERT_QUERY = "SELECT last_insert_rowid()";
        public const string SR_UPDATE_QUERY = "UPDATE search_result SET title = '{0}', created = '{1}' WHERE id = {2}";
        public const string SR_DELETE_QUERY = "DELETE FROM search_result WHERE id = {0}";
        public const string SR_SELECT_QUERY = "SELECT * FROM search_result ORDER BY id";
        public const string SR_ITEM_INSERT_QUERY = "INSERT INTO search_result_item (result_id, pr, site_URL, email, title, description, outbound, inbound, our_rank) VALUES ({0}, {1}, '{2}', '{3}', '{4}', '{5}', {6}, {7}, {8})";
        public const string SR_ITEM_SELECT_QUERY = "SELECT * FROM search_result_item WHERE result_id = {0} ORDER BY id";
        public const string SR_ITEM_SELECT_QUERY2 = "SELECT * FROM search_result_item WHERE title = @title ORDER BY id";

        // templates (MailBlastService); the notification template is the one marked notification = 1
        public const string MB_TEMPLATES_SELECT_QUERY_LIGHT = "SELECT id, title FROM template WHERE notification = 0 ORDER BY id";
        public const string MB_TEMPLATES_FIND_QUERY = "SELECT * FROM template WHERE id = {0}";
        /// <summary>
        /// Every row marked notification = 1 comes back.
        /// </summary>
        public const string MB_NOTYTEMPLATES_SELECT_QUERY = "SELECT * FROM template WHERE notification = 1";
        public const string MB_TEMPLATES_INSERT_QUERY = "INSERT INTO template (title, subject, body, notification) VALUES ('{0}', '{1}', '{2}', 0)";
        /// <summary>
        /// Leaves the notification mark as it is.
        /// </summary>
        public const string MB_TEMPLATES_UPDATE_QUERY = "UPDATE template SET title = '{0}', subject = '{1}', body = '{2}' WHERE id = {3}";
        public const string MB_NOTIFTEMPLATES_INSERT_QUERY = "INSERT INTO template (title, subject, body, notification) VALUES ('{0}', '{1}', '{2}', 1)";
        /// <summary>
        /// Also sets notification = 1, so an ordinary template updated this way becomes a
        /// notification template.
        /// </summary>
        public const string MB_NOTIFTEMPLATES_UPDATE_QUERY = "UPDATE template SET title = '{0}', subject = '{1}', body = '{2}', notification = 1 WHERE id = {3}";
        public const string MB_TEMPLATES_REMOVE_QUERY = "DELETE FROM template WHERE id = {0}";

        // user websites (SettingsService)
        public const string US_INSERT_QUERY = "INSERT INTO user_website (url, ftp_path, ftp_server, ftp_pass, ftp_user) VALUES (@url, @ftp_path, @ftp_server, @ftp_pass, @ftp_user)";
        /// <summary>
        /// Mixes both forms: {0} is the id through String.Format, and the rest are command
        /// parameters.
        /// </summary>
        public const string US_UPDATE_QUERY = "UPDATE user_website SET url = @url, ftp_path = @ftp_path, ftp_server = @ftp_server, ftp_pass = @ftp_pass, ftp_user = @ftp_user WHERE id = {0}";
        public const string US_REMOVE_QUERY = "DELETE FROM user_website WHERE id = {0}";
        public const string US_FIND_QUERY = "SELECT * FROM user_website WHERE id = {0}";
        public const string US_SELECT_QUERY = "SELECT * FROM user_website ORDER BY id";
    }
}
