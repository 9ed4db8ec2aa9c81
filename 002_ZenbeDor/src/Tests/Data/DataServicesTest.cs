using System;
using System.Collections;
using System.Data;
using NUnit.Framework;
using ZenbeDor.Model;
using ZenbeDor.Services;

namespace ZenbeDor.Tests.Data
{
    // The data services, through the instances ServiceManager hands out.
    [TestFixture]
    public class DataServicesTest : DataFixture
    {
        [Test]
        public void PartnersAreSavedListedFoundCountedAndRemoved()
        {
            ManagePartnersService service = ServiceManager.getManagePartnersService();
            Assert.IsTrue(service.SavePartner(NewPartner("Ann", PartnerStatus.New)));
            // The 7 becomes the partner's UserWebsiteId, which is checked below.
            Assert.IsTrue(service.SaveNewPartners(new ArrayList(new Partner[] { NewPartner("Bob", PartnerStatus.Active) }), 7, 1));

            // Index 1 relies on GetAllPartners listing partners in the order they were saved.
            Partner bob = (Partner)service.GetAllPartners()[1];
            Assert.AreEqual(7, bob.UserWebsiteId);
            bob.Title = "Bob's new title";
            // Saving a partner that already has an Id updates it; the count stays at two.
            Assert.IsTrue(service.SavePartner(bob));
            Assert.AreEqual("Bob's new title", service.FindPartnerById(bob.Id).Title);
            Assert.AreEqual(2, service.GetNumberOfPartners());
            // Only Ann was saved with status New.
            Assert.AreEqual(1, service.GetNumberOfNewPartners());

            service.RemovePartner(bob.Id);
            Assert.IsNull(service.FindPartnerById(bob.Id));
        }

        [Test]
        public void SearchResultsAreSavedWithItemsAndRemovedWithThem()
        {
            SearchPartnersService service = ServiceManager.getSearchPartnersService();
            SearchResult result = new SearchResult();
            result.Title = "garden tools";
            SearchResultItem item = new SearchResultItem();
            item.Title = "Bob's spades";
            item.OurRank = OurRank.BEST;
            // The second item has no fields set and is still saved: both items come back.
            result.Items = new SearchResultItem[] { item, new SearchResultItem() };
            service.SaveSearchResult(result);

            SearchResult[] saved = service.GetSearchResults();
            Assert.AreEqual("garden tools", saved[0].Title);
            ArrayList items = service.GetSearchResultItems(saved[0].Id);
            Assert.AreEqual(2, items.Count);
            Assert.AreEqual(OurRank.BEST, ((SearchResultItem)items[0]).OurRank);
            Assert.AreEqual(1, service.GetSearchResultItemsByTitle("Bob's spades").Count);

            service.removeSearchResult(saved[0].Id);
            // Removing a result removes its items too.
            Assert.AreEqual(0, service.GetSearchResultItems(saved[0].Id).Count);
        }

        [Test]
        public void TemplatesAndTheNotificationTemplateAreKept()
        {
            MailBlastService service = ServiceManager.getMailBlastService();
            Template template = new Template();
            // The apostrophe in the title checks that quotes in values reach the database and come
            // back intact.
            template.Title = "Bob's";
            service.SaveTemplate(template);
            DataTable list = service.GetTemplates();
            Assert.AreEqual("Bob's", list.Rows[0]["title"]);
            int id = Convert.ToInt32(list.Rows[0]["id"]);

            Template found = service.FindTemplateById(id);
            found.Body = "Hello ${Name}";
            service.SaveTemplate(found);
            Assert.AreEqual("Hello ${Name}", service.FindTemplateById(id).Body);

            // No notification template exists until one is saved, so null comes back.
            Assert.IsNull(service.FindNotifTemplate());
            service.SaveNotifTemplate(new Template());
            Template notif = service.FindNotifTemplate();
            notif.Subject = "New partner";
            service.SaveNotifTemplate(notif);
            Assert.AreEqual("New partner", service.FindNotifTemplate().Subject);
            // The notification template is kept apart from the list; only Bob's template is
            // counted.
            Assert.AreEqual(1, service.GetTemplates().Rows.Count);

            service.removeTemplate(id);
            Assert.IsNull(service.FindTemplateById(id));
        }

        [Test]
        public void UserWebsitesAreSavedFoundListedAndRemoved()
        {
            SettingsService service = ServiceManager.getSettingsService();
            // An id of -1 adds a new site, and an existing id updates that row, as the second call
            // below does.
            service.SaveUserSite(-1, "http://mine.example.org", "/www", "ftp.example.org", "o'neil", "secret");
            DataRow site = service.GetAllSites().Rows[0];
            Assert.AreEqual("o'neil", site["ftp_user"]);
            int id = Convert.ToInt32(site["id"]);

            service.SaveUserSite(id, "http://o'neil.example.org", "/www", "ftp.example.org", "me", "secret");
            Assert.AreEqual("http://o'neil.example.org", service.FindWebSite(id)["url"]);
            service.RemoveWebsite(id);
            Assert.IsNull(service.FindWebSite(id));
        }

        [Test]
        public void RegisterRefusesAKey()
        {
            // Register lets a FormatException out for this key instead of handling it.
            Assert.Throws<FormatException>(delegate { SettingsService.Register("1234", "Ann"); });
        }
    }
}
