/*
 * Stores search results and their items in SQLite, reads them back, and sets up a
 * GoogleSearchEngine from keywords and filter settings. A new result is saved in two steps. The
 * header row is inserted and its id read back, then that id is stamped on each item before the
 * items are inserted, so every item row points to its parent. Each database method opens its own
 * connection and closes it in finally.
 */
using System;
using System.Collections;
using System.Data;
using ZenbeDor.Services.Google.Site;
using ZenbeDor.Service.Google;
using ZenbeDor.Services.DAO;
using ZenbeDor.Model;
using Finisar.SQLite;
using FendeNor.Utils;

namespace ZenbeDor.Services
{
    public class SearchPartnersService
    {

        /// <summary>
        /// A new result inserts the header and then its items. An existing result only updates the
        /// header through ToUpdateArray, and its items are left as they are.
        /// </summary>
        public void SaveSearchResult(SearchResult result)
        {
            SQLiteConnection connection = DAOHelper.GetDB();

            SQLiteCommand command = connection.CreateCommand();

            try
            {
                if (result.IsNew())
                {
                    command.CommandText = String.Format(Queries.SR_INSERT_QUERY, result.ToArray());
                    command.ExecuteNonQuery();
                    // The id query runs on the same open connection as the insert, before anything
                    // closes it. The value read becomes result.Id.
                    command.CommandText = Queries.SR_LAST_INSERT_QUERY;
                    SQLiteDataReader reader = command.ExecuteReader();
                    reader.Read();
                    int id = reader.GetInt32(0);
                    reader.Close();
                    result.Id = id;
                    Console.Out.WriteLine("liid = {0}", id);
                    command.Dispose();
                    // Each item's ResultId is set from the id just read, and each item is inserted
                    // with its own command on the shared connection. An empty Items array inserts
                    // nothing.
                    for( int i = 0; i< result.Items.Length; i++)
                    {
                        SearchResultItem item = result.Items[i];
                        item.ResultId = result.Id;
                        SQLiteCommand command2 = connection.CreateCommand();
                        command2.CommandText = String.Format(Queries.SR_ITEM_INSERT_QUERY, item.ToArray());
                        command2.ExecuteNonQuery();
                    }
                    
                } else
                {
                    command.CommandText = String.Format(Queries.SR_UPDATE_QUERY, result.ToUpdateArray());
                    command.ExecuteNonQuery();
                }
            }
            finally
            {
                connection.Close();
            }
        }
        
        public void removeSearchResult(int id)
        {
            SQLiteConnection connection = DAOHelper.GetDB();

            try
            {
                SQLiteCommand command = connection.CreateCommand();
                command.CommandText = String.Format(Queries.SR_DELETE_QUERY, id);
                command.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Maps every row to a SearchResult and returns a typed array. When there are no rows, the
        /// array is empty.
        /// </summary>
        public SearchResult[] GetSearchResults()
        {           
            ArrayList searchResults = new ArrayList();
            SQLiteConnection connection = DAOHelper.GetDB();

            try
            {
                SQLiteCommand command = connection.CreateCommand();                
                command.CommandText = Queries.SR_SELECT_QUERY;

                IDbDataAdapter da = new SQLiteDataAdapter(command);
                DataSet result = new DataSet();
                da.Fill(result);
                for (int i = 0; i < result.Tables[0].Rows.Count; i++)
                {                    
                    DataRow row = result.Tables[0].Rows[i];
                    SearchResult searchResult = new SearchResult(row);
                    searchResults.Add(searchResult);
                }
            }
            finally
            {
                connection.Close();
            }            
            return searchResults.ToArray(typeof(SearchResult)) as SearchResult[];
        }
        
        /// <summary>
        /// The result id is formatted into the item select. Each row becomes a SearchResultItem.
        /// </summary>
        public ArrayList GetSearchResultItems(int resultId)
        {
            ArrayList resultItems = new ArrayList();
            SQLiteConnection connection = DAOHelper.GetDB();

            try
            {
                SQLiteCommand command = connection.CreateCommand();
                command.CommandText = String.Format(Queries.SR_ITEM_SELECT_QUERY, resultId);

                IDbDataAdapter da = new SQLiteDataAdapter(command);
                DataSet result = new DataSet();
                da.Fill(result);
                for (int i = 0; i < result.Tables[0].Rows.Count; i++)
                {
                    DataRow row = result.Tables[0].Rows[i];
                    SearchResultItem item = new SearchResultItem(row);
                    resultItems.Add(item);
                }
            }
            finally
            {
                connection.Close();
            }            
            return resultItems;
        }

        public ArrayList GetSearchResultItemsByTitle(string item)
        {
            ArrayList resultItems = new ArrayList();
            SQLiteConnection connection = DAOHelper.GetDB();

            try
            {
                SQLiteCommand command = connection.CreateCommand();
                command.CommandText = Queries.SR_ITEM_SELECT_QUERY2;
                command.Parameters.AddWithValue("@title", item);

                IDbDataAdapter da = new SQLiteDataAdapter(command);
                DataSet result = new DataSet();
                da.Fill(result);
                for (int i = 0; i < result.Tables[0].Rows.Count; i++)
                {
                    DataRow row = result.Tables[0].Rows[i];
                    SearchResultItem item1 = new SearchResultItem(row);
                    resultItems.Add(item1);
                }
            }
            finally
            {
                connection.Close();
            }            
            return resultItems;
        }
        
        /// <summary>
        /// Keywords are joined with single spaces to form the query. When OnlyTop is set,
        /// ItemsPerPage becomes GOOGLE_TOP; otherwise the engine keeps its own default. A
        /// restriction whose filter is off is an empty string.
        /// </summary>
        public GoogleSearchEngine InitGoogleSearchEngine(string[] keywords, SearchFiltersHolder filters)
        {
            string countryRestrictions = this.BuildCountryRestrictions(filters);
            string languageRestrictions = this.BuildLanguageRestrictions(filters);
            
            GoogleSearchEngine engine = new GoogleSearchEngine();

            if (filters.OnlyTop)
            {
                engine.ItemsPerPage = Common.Const.GOOGLE_TOP;
            }
            
            engine.LangRestriction = languageRestrictions;
            engine.CountryRestriction = countryRestrictions;
            engine.Query = BaseUtils.ConvertCollectionToDelStr(keywords, ' ');
            return engine;
        }
        
        /// <summary>
        /// Joins the selected country values with dots, so {"a","b","c"} gives "a.b.c". The result
        /// is empty when OnlyCountries is false or the array is empty.
        /// </summary>
        private String BuildCountryRestrictions(SearchFiltersHolder filters)
        {
            string rez = "";
            if (filters.OnlyCountries)
            {
                for (int i = 0; i < filters.OnlyCountriesValue.Length; i++)
                {
                    string item = filters.OnlyCountriesValue[i];
                    rez = rez + item;
                    if ((i + 1) < filters.OnlyCountriesValue.Length)
                    {
                        rez =  rez+ '.';
                    }
                }
            }
            return rez;
        }

        /// <summary>
        /// Same joining as BuildCountryRestrictions, applied to the language values when OnlyLang
        /// is set.
        /// </summary>
        private String BuildLanguageRestrictions(SearchFiltersHolder filters)
        {
            string rez = "";
            if (filters.OnlyLang)
            {
                for (int i = 0; i < filters.OnlyLangValue.Length; i++)
                {
                    string item = filters.OnlyLangValue[i];
                    rez = rez + item;
                    if ((i + 1) < filters.OnlyLangValue.Length)
                    {
                        rez = rez + '.';
                    }
                }
            }
            return rez;
        }
    }
}
