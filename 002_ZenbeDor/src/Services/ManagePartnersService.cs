/*
 * Reads and writes partners and partner categories in SQLite, counts stored partners, and checks
 * whether pages link back to a user site. Every database method opens a connection from
 * DAOHelper.GetDB and closes it in finally. Both partner save paths consult EmailSettings.rok.
 * When it is false, they stop once five partners are stored, show the WM4 warning and return
 * false. OurRanker, in the same file, maps page rank and outbound link count to an OurRank grade.
 */
using ZenbeDor.Common;
using ZenbeDor.Model;
using ZenbeDor.Services.Google;
using ZenbeDor.Services.PageRank;
using System;
using System.Collections;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using ZenbeDor.Model.Services;
using ZenbeDor.Services.DAO;
using FendeNor.Utils;
using Finisar.SQLite;
using System.Collections.Generic;

namespace ZenbeDor.Services
{
    public class ManagePartnersService
    {
        /// <summary>
        /// The rule string is formatted straight into MP_RULE_QUERY. Each result row becomes a
        /// Partner, and no rows gives an empty list.
        /// </summary>
        public ArrayList GetPartnersByRule(String rule)
        {
            ArrayList partners = new ArrayList();
            SQLiteConnection connection = DAOHelper.GetDB();

            try
            {                
                SQLiteCommand command = connection.CreateCommand();
                string query = String.Format(Queries.MP_RULE_QUERY, rule);
                command.CommandText = query;

                //execute
                IDbDataAdapter da = new SQLiteDataAdapter(command);
                DataSet result = new DataSet();
                da.Fill(result);
                for (int i = 0; i < result.Tables[0].Rows.Count; i++)
				{
                    DataRow row = result.Tables[0].Rows[i];
                    Partner partner = new Partner(row);
                    partners.Add(partner);
                }
            }
            finally
            {
                connection.Close();
            }
            return partners;
        }

        /// <summary>
        /// Same row-to-Partner mapping as GetPartnersByRule, but over the unfiltered partner query.
        /// </summary>
        public ArrayList GetAllPartners()
        {
            ArrayList partners = new ArrayList();
            SQLiteConnection connection = DAOHelper.GetDB();

            try
            {
                SQLiteCommand command = connection.CreateCommand();
                command.CommandText = Queries.MP_SELECT_QUERY;

                //execute
                IDbDataAdapter da = new SQLiteDataAdapter(command);
                DataSet result = new DataSet();
                da.Fill(result);
                for (int i = 0; i < result.Tables[0].Rows.Count; i++)
                {
                    DataRow row = result.Tables[0].Rows[i];
                    Partner partner = new Partner(row);
                    partners.Add(partner);
                }
            }
            finally
            {
                connection.Close();
            }
            return partners;
        }
        
        /// <summary>
        /// Returns the first table filled by the category query. The table stays usable after the
        /// connection is closed.
        /// </summary>
        public DataTable GetAllCategories()
		{
            DataSet result = new DataSet();

			result.Clear();
            SQLiteConnection connection = DAOHelper.GetDB();
            try
            {                
                SQLiteCommand command = connection.CreateCommand();
                command.CommandText = Queries.MP_SELECT_ALLCAT_QUERY;

                ////execute
                IDbDataAdapter da = new SQLiteDataAdapter(command);
                da.Fill(result);
            }
            finally
			{
				connection.Close();
			}
            return result.Tables[0];
        }

		/// <summary>
		/// Same as GetAllCategories, but using the query that leaves out the common category.
		/// </summary>
		public DataTable GetAllCategoriesExceptCommon()
		{
            DataSet result = new DataSet();
			result.Clear();
			
			SQLiteConnection connection = DAOHelper.GetDB();
			try
			{
                SQLiteCommand command = connection.CreateCommand();
                command.CommandText = Queries.MP_SELECT_CATEXCEPT_QUERY;
                
                //execute
                IDbDataAdapter da = new SQLiteDataAdapter(command);
                da.Fill(result);
            }
			finally
			{
				connection.Close();
			}
			return result.Tables[0];
        }
        
        /// <summary>
        /// Returns null when no partner has this id.
        /// </summary>
        public Partner FindPartnerById(int id)
        {
            Partner partner = null;
            SQLiteConnection connection = DAOHelper.GetDB();

            try
            {                
                SQLiteCommand command = connection.CreateCommand();                
                command.CommandText = String.Format(Queries.MP_FIND_QUERY, id);

                //execute
                IDbDataAdapter da = new SQLiteDataAdapter(command);                
                DataSet result = new DataSet();
                da.Fill(result);
                if (result.Tables[0].Rows.Count > 0)
                {
                    DataRow row = result.Tables[0].Rows[0];
                    partner = new Partner(row);
                }
            }
            finally
            {
                connection.Close();
            }
            return partner;
        }

        /// <summary>
        /// When rok is false, num starts at the stored partner count and rises with each insert.
        /// With 3 stored and 4 in the list, the first two are inserted (num 3 and 4). The third
        /// finds num at 5, so a warning is shown and false returned. The two partners already
        /// inserted stay in the database.
        /// </summary>
        public bool SaveNewPartners(IList partners, int websiteId, int categoryId)
        {
            string query = string.Empty;
			int num = 0;
            if (!ZenbeDor.Model.EmailSettings.rok)
            {
				    num = this.GetNumberOfPartners();
            }
			SQLiteConnection connection = DAOHelper.GetDB();

            try
            {
				SQLiteCommand command = connection.CreateCommand();
				// One command object serves every iteration, and its text is replaced before each
				// execution.
				for (int i = 0; i < partners.Count; i++)
				{
                    if (!ZenbeDor.Model.EmailSettings.rok)
                    {
                        if (num < 5)
                        {
                            this.updateCommand(ref partners, ref  i, websiteId,
                                categoryId, ref  command);
                        }
                        else
                        {
                            MessageBox.Show(ZenbeDor.Common.Const.WM4, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return false;
                        }
                    }
                    else
                    {
                        this.updateCommand(ref partners, ref  i, websiteId,
                                categoryId, ref  command);
                    }
					// num also rises when rok is true, but it is only checked in the limited
					// branch.
					num++;
				}
            }
            finally
            {
                connection.Close();
            }
            return true;
        }

        /// <summary>
        /// Sets UserWebsiteId on the caller's Partner object. It then replaces the first field with
        /// categoryId, so the category passed to SaveNewPartners overrides the partner's own. The
        /// statement always uses the insert query. None of the ref arguments is reassigned.
        /// </summary>
        private void updateCommand(
            ref IList partners, ref int i
            , int websitid, int categoryId
            ,ref SQLiteCommand command)
        {
            string query;
            Partner partner = (Partner)partners[i];
            partner.UserWebsiteId = websitid;
            object[] fields = partner.ToArray();
            fields[0] = categoryId;
            query = String.Format(Queries.MP_INSERT_QUERY, fields);
            command.CommandText = query;
            command.ExecuteNonQuery();
        }

		/// <summary>
		/// The limit check runs before the new-or-existing decision in updatePartner. Once five
		/// partners are stored and rok is false, edits to existing partners are refused as well.
		/// </summary>
		public bool SavePartner(Partner partner)
		{
            if (!ZenbeDor.Model.EmailSettings.rok)
            {
                int countPartners = GetNumberOfPartners();
                if (countPartners < 5)
                {
                    this.updatePartner(partner);
                }
                else
                {
                    MessageBox.Show(ZenbeDor.Common.Const.WM4, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            else
            {
                this.updatePartner(partner);
            }
            return true;
        }

        /// <summary>
        /// The first field is set to the partner's CategoryId before formatting. For an existing
        /// partner, the Id is added as the last format argument of the update query.
        /// </summary>
        private void updatePartner(Partner partner)
        {
            string query = string.Empty;
            SQLiteConnection connection = DAOHelper.GetDB();

            try
            {                
                SQLiteCommand command = connection.CreateCommand();

                int catId = partner.CategoryId;
                object[] fields = partner.ToArray();
                fields[0] = catId;
                if (partner.IsNew())
                {
                    query = String.Format(Queries.MP_INSERT_QUERY, fields);
                }
                else
                {
                    ArrayList list = new ArrayList(fields);

                    list.Add(partner.Id);
                    query = String.Format(Queries.MP_UPDATE_QUERY, list.ToArray());
                }
                command.CommandText = query;
                command.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }
        
        /// <summary>
        /// An id of -1 means insert; any other id updates that category. The text goes through
        /// DAOHelper.PrepareText before it is formatted into the query.
        /// </summary>
        public void SaveCategory(int id, string text)
        {
            text = DAOHelper.PrepareText(text);
            string query;
            SQLiteConnection connection = DAOHelper.GetDB();

            try
            {                
                SQLiteCommand command = connection.CreateCommand();

                if (id == -1)
                {
                    query = String.Format(Queries.MP_INSERT_CAT_QUERY, text);
                } else
                {
                    query = String.Format(Queries.MP_UPDATE_CAT_QUERY, text, id);
                }
                command.CommandText = query;
                command.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }            
        }
        
        /// <summary>
        /// Deletes only the category row named by id, through MP_REMOVE_CAT_QUERY.
        /// </summary>
        public void RemoveCategory(int id)
        {
            SQLiteConnection connection = DAOHelper.GetDB();

            try
            {
                SQLiteCommand command = connection.CreateCommand();
                command.CommandText = String.Format(Queries.MP_REMOVE_CAT_QUERY, id); ;
                command.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }            
        }

        /// <summary>
        /// Deletes by id through MP_REMOVE_QUERY.
        /// </summary>
        public void RemovePartner(Int32 id)
        {
            SQLiteConnection connection = DAOHelper.GetDB();

            try
            {
                SQLiteCommand command = connection.CreateCommand();
                command.CommandText = String.Format(Queries.MP_REMOVE_QUERY, id);
                command.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }

        public ArrayList OneTimeCheckingLinks(string userSite, string[] links)
        {
            if (userSite.IndexOf("://") == -1)
            {
                userSite = "http://" + userSite;
            }
            // The page's links are kept without a trailing slash.
            userSite = userSite.TrimEnd('/');

            ArrayList rez = new ArrayList(links.Length);
            for (int i = 0; i < links.Length; i++)
            {
                string alink = links[i];

                TargetPageParser parser = new TargetPageParser(alink, true);

                // Polls every 500 ms until the parser reports Finished. The loop has no timeout,
                // so the call waits as long as the parser takes.
                while (!parser.Finished)
                {
                    Thread.Sleep(500);
                }
				ArrayList links1 = parser.Cleanlinks;
                Object[] record = new Object[2];
                record[0] = alink;
                if (!links1.Contains(userSite))
                {
                    record[1] = false;
                }
                else
                {
                    record[1] = true;
                }
                // Adds a further half-second pause between pages, so each link costs at least 500
                // ms beyond its parse time.
                Thread.Sleep(500);
                rez.Add(record);                
            }            
            return rez;
        }

        /// <summary>
        /// Reads the first column of the first row of the count query. It returns 0 if the query
        /// yields no row.
        /// </summary>
        public int GetNumberOfPartners()
        {
            int result = 0;
            SQLiteConnection connection = DAOHelper.GetDB();

            try
            {
                SQLiteCommand command = connection.CreateCommand();
                string query = Queries.MP_COUNT_ALL_QUERY;
                command.CommandText = query;

                //execute
                SQLiteDataReader reader = command.ExecuteReader();
                bool next = reader.Read();
                if (next)
                {
                    result = reader.GetInt32(0);
                }
                reader.Close();
            }
            finally
            {
                connection.Close();
            }
            return result;
        }

        /// <summary>
        /// Same reading pattern as GetNumberOfPartners, over the new-partner count query.
        /// </summary>
        public int GetNumberOfNewPartners()
        {
            int result = 0;
            SQLiteConnection connection = DAOHelper.GetDB();

            try
            {                
                SQLiteCommand command = connection.CreateCommand();                
                command.CommandText = Queries.MP_COUNT_NEW_QUERY;
                
                //execute
                SQLiteDataReader reader = command.ExecuteReader();
                bool next = reader.Read();
                
                if (next)
                {
                    result = reader.GetInt32(0);
                }
                reader.Close();
            }
            finally
            {
                connection.Close();
            }
            return result;
        }
	}

    /// <summary>
    /// Grades by thresholds. pr 6 with 5 outbound links gives BEST, with 30 gives GOOD, and with 80
    /// gives AVERAGE. pr 3 gives AVERAGE and pr 2 or lower gives POOR. pr exactly 5 matches no
    /// branch and keeps the initial AVERAGE.
    /// </summary>
    public struct OurRanker
    {
        public static OurRank buildRank(int pr, int outboundLinks, int inboundLinks)
        {
            OurRank result = OurRank.AVERAGE;
            if (pr > 5 && outboundLinks < 10)
            {
                result = OurRank.BEST;
            }
            else if (pr > 5 && outboundLinks < 50)
            {
                result = OurRank.GOOD;
            }
            else if( pr > 5 || (pr < 5 && pr > 2))
            {
                result = OurRank.AVERAGE;
            }
            else if (pr <= 2)
            {
                result = OurRank.POOR;
            }
            return result;
        }
    }
}
