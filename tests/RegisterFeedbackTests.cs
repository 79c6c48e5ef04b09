/*
 * Drives the register and feedback dialogs through HostFixture.Submit and checks what the host's
 * server data folder gains as a result. Each accepted submission is expected to add one numbered
 * text file under a folder for its kind, so the tests count files before and after and read the
 * highest-numbered one. The constructor puts the host back on the default Productive Clip
 * settings, so settings changed by another test in the Host collection do not carry over.
 */
using System.IO;
using System.Windows.Forms;
using TALDANEX.TALDANEXClient.TALDANEXForms;
using Xunit;
using DataStore = TALDANEX.TALDANEXClient.ClientStorage.DataStore;

namespace ProductiveClip.Tests
{
    /// <summary>
    /// The register and feedback dialogs, filled in and submitted as a user would.
    /// </summary>
    [Collection("Host")]
    public class RegisterFeedbackTests
    {
        /// <summary>
        /// Supplied by xUnit through the Host collection and shared with the other test classes in
        /// it.
        /// </summary>
        private readonly HostFixture m_host;

        public RegisterFeedbackTests(HostFixture host)
        {
            m_host = host;
            host.UseSettings(new ProductiveClipTaldanexSettings());
        }

        /// <summary>
        /// The stand-in's files of one kind, named 1.txt, 2.txt and so on.
        /// </summary>
        private string[] Stored(string kind)
        {
            string dir = Path.Combine(m_host.ServerData, kind);
            // A kind whose folder does not exist yet counts as zero files rather than throwing.
            return Directory.Exists(dir) ? Directory.GetFiles(dir) : new string[0];
        }

        private string Newest(string kind)
        {
            // Relies on the files being numbered from 1 with no gaps: with three files present,
            // the newest is 3.txt.
            return File.ReadAllText(Path.Combine(m_host.ServerData, kind, Stored(kind).Length + ".txt"));
        }

        [Fact]
        public void ABlankRequiredFieldOrAnEmailWithoutAtSendsNothing()
        {
            // Counts are taken first so the test holds whatever earlier tests have already stored.
            int registrations = Stored("registrations").Length, feedback = Stored("feedback").Length;
            // Each case expects an empty status from Submit, and the counts compared at the end
            // show that none of them reached the server; a last name of a single space counts as
            // blank.
            Assert.Equal("", HostFixture.Submit(new RegisterForm(), "firstName", "Ada", "lastName", " ", "email", "ada@example.org"));
            Assert.Equal("", HostFixture.Submit(new RegisterForm(), "firstName", "Ada", "lastName", "Lovelace", "email", "ada.example.org"));
            // Feedback with no description is refused as well.
            Assert.Equal("", HostFixture.Submit(new FeedbackForm(), "firstName", "Ada", "lastName", "Lovelace", "email", "ada@example.org"));
            Assert.Equal(registrations, Stored("registrations").Length);
            Assert.Equal(feedback, Stored("feedback").Length);
        }

        [Fact]
        public void AValidRegistrationAndFeedbackReachTheServer()
        {
            // A new DataStore reads the stored registration flag, which must be false before a
            // successful registration and true after it.
            Assert.False(new DataStore(new Form()).UserRegistered);
            Assert.Contains("Registration", HostFixture.Submit(new RegisterForm(), "firstName", "Ada", "lastName", "Lovelace",
                "email", "ada@example.org", "city", "London", "zipCode", "W1"));
            string registration = Newest("registrations");
            Assert.Contains("lastName: Lovelace", registration);
            // The form's zipCode field is stored under the key zipcode, and productName comes from
            // the settings, not from anything typed into the form.
            Assert.Contains("zipcode: W1", registration);
            Assert.Contains("productName: Productive Clip", registration);
            Assert.True(new DataStore(new Form()).UserRegistered);

            Assert.Contains("Feedback", HostFixture.Submit(new FeedbackForm(), "firstName", "Ada", "lastName", "Lovelace",
                "email", "ada@example.org", "description", "More clips, please."));
            string feedback = Newest("feedback");
            Assert.Contains("email: ada@example.org", feedback);
            Assert.Contains("description: More clips, please.", feedback);
        }
    }
}
