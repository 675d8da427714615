/*
 * Checks the lookup and update helpers in ServiceHelpUtil against the seeded directory, plus the
 * XML parsing in ScopeManagement. GUIDs come from Ldap.Guid, so they match the objects' real
 * objectGUID values. The computer test writes a description, an operating system and a group
 * membership, and these stay in the directory after it runs.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Xunit;

namespace FreeADAccountManager.Tests
{
    public class ServiceHelpTests
    {
        [Fact]
        public void GetNamesFromGuidsSkipsUnknownGuids()
        {
            // The middle GUID is freshly made and matches nothing. It is dropped rather than given
            // a placeholder, and the other names keep their order.
            var guids = new List<string> { Ldap.Guid(Ldap.User("Alice Adams")), Guid.NewGuid().ToString(), Ldap.Guid(Ldap.User("Bob Brown")) };
            Assert.Equal(new[] { "Alice Adams", "Bob Brown" }, ServiceHelpUtil.GetNamesFromGuids(guids, "displayname", Ldap.Domain));
            // The second argument picks which attribute is returned for each object.
            Assert.Equal(new[] { "alice" }, ServiceHelpUtil.GetNamesFromGuids(new List<string> { guids[0] }, "samaccountname", Ldap.Domain));
        }

        [Fact]
        public void ApplyComputerChangesChangesTheNamedComputerOnly()
        {
            string computers = "CN=Computers," + Ldap.Domain;
            ServiceHelpUtil.ApplyComputerChanges(new Dictionary<string, string> { { "description", "Kiosk" } }, "WS01", Ldap.Domain);
            ServiceHelpUtil.ApplyComputerChanges(new Dictionary<string, string> { { "operatingSystem", "Windows Server 2022" } }, "SRV01", Ldap.Domain);
            // A computer name that matches nothing is ignored without an exception.
            ServiceHelpUtil.ApplyComputerChanges(new Dictionary<string, string> { { "description", "Ghost" } }, "NOPE", Ldap.Domain);
            Assert.Equal(new[] { "Kiosk" }, Ldap.Values("CN=WS01," + computers, "description"));
            Assert.Equal(new[] { "Windows Server 2022" }, Ldap.Values("CN=SRV01," + computers, "operatingSystem"));
            // A memberOf change is written as membership, so the computer shows up in the group's
            // member list.
            ServiceHelpUtil.ApplyComputerChanges(new Dictionary<string, string> { { "memberOf", "CN=DL Print,OU=IT," + Ldap.Domain } }, "WS02", Ldap.Domain);
            Assert.Contains("CN=WS02," + computers, Ldap.Values("CN=DL Print,OU=IT," + Ldap.Domain, "member"), StringComparer.OrdinalIgnoreCase);
            // An attribute name the schema lacks makes the call throw.
            Assert.ThrowsAny<Exception>(() => ServiceHelpUtil.ApplyComputerChanges(new Dictionary<string, string> { { "noSuchAttribute", "x" } }, "WS01", Ldap.Domain));
        }

        [Fact]
        public void LoadSchemaAttributesListsTheClassAttributes()
        {
            var user = ServiceHelpUtil.LoadSchemaAttributes(ObjectType.User);
            Assert.Contains("samaccountname", user);
            Assert.Contains("useraccountcontrol", user);
            // Comparing against a HashSet count shows the list has no duplicates.
            Assert.Equal(user.Count, new HashSet<string>(user).Count);
            var group = ServiceHelpUtil.LoadSchemaAttributes(ObjectType.Group);
            Assert.Contains("grouptype", group);
            Assert.DoesNotContain("useraccountcontrol", group);
        }

        [Fact]
        public void GetNameFromIPAddressResolvesOrGivesNull()
        {
            Assert.Equal("localhost", ServiceHelpUtil.GetNameFromIPAddress("127.0.0.1"));
            Assert.Equal("localhost", ServiceHelpUtil.GetNameFromIPAddress("localhost"));
            // Both an address and a host name resolve to localhost; null input gives null rather
            // than an exception.
            Assert.Null(ServiceHelpUtil.GetNameFromIPAddress(null));
        }

        [Fact]
        public void ScopeManagementReadsItsXml()
        {
            var scope = ScopeManagement.GetInstanceFromXmlStr("<Scope DomainName=\"freead.local\" Scope=\"OU=Sales,DC=freead,DC=local\" DomainControllers=\"dc1,dc2\" Username=\"admin\" Password=\"pw\" />");
            Assert.Equal("freead.local", scope.DomainName);
            Assert.Equal("OU=Sales,DC=freead,DC=local", scope.Scope);
            Assert.Equal(new[] { "dc1", "dc2" }, scope.DomainControllers);
            Assert.Equal("admin", scope.Username);
            Assert.Equal("pw", scope.Password);
            // Missing attributes read as empty strings, so DomainControllers splits into one empty
            // element. Malformed XML throws XmlException.
            var empty = ScopeManagement.GetInstanceFromXmlStr("<Scope />");
            Assert.Equal(string.Empty, empty.Scope);
            Assert.Equal(new[] { string.Empty }, empty.DomainControllers);
            Assert.ThrowsAny<XmlException>(() => ScopeManagement.GetInstanceFromXmlStr("<Scope"));
        }
    }
}
