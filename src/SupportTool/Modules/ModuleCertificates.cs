/*
 * Checks whether four certificate-authority certificates embedded as resources are installed in
 * the current user's stores, lists the user's personal certificates, and can install the missing
 * authorities. Each authority has a string id that ties together its row, its Check method and its
 * case in Fix(string[]). Gather rebuilds the four rows as Unchecked and hands each check to
 * TryGatherInfo. Each check marks its row Ok or Repair by thumbprint. Gather then appends the
 * personal certificates. Fix() passes the ids still in Repair to Fix(string[]), so it installs
 * something only after a Gather has run the checks.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace SupportTool.Modules
{
    public class ModuleCertificates : ModuleBasic
    {
        // identifikacia certifikacnych autorit
        private const string idNBU = "certNBU";
        /// <summary>
        /// The id values must differ from each other: FindItem looks rows up by them and
        /// Fix(string[]) uses them as case labels, where equal values would not compile.
        /// </summary>
        private const string idValrotraCA = "certValrotraCA";
        private const string idValrotraACA = "certValrotraACA";
        private const string idValrotraACA2 = "certValrotraACA2";

        // nazvy skupin
        private const string grpTRCA = "Trusted Root Certification Authorities";
        private const string grpICA = "Intermediate Certification Authorities";
        private const string grpPersonal = "Personal Certificates";

        /// <summary>
        /// Creates the four authority rows, with details read from the embedded certificates, so
        /// the module has rows to show before the first Gather; Gather rebuilds the same list.
        /// </summary>
        public ModuleCertificates()
        {
          
            vName = "CertificateInfo";
            vDisplayName = "Certificates";
            // Image order matters: index 0 is the plain certificate icon and index 1 the one
            // FillUserCerts picks for certificates that have a private key.
            vImages.Images.Add(Certificates.Properties.Resources.certificate);
            vImages.Images.Add(Certificates.Properties.Resources.certificatepk);

            // naplnenie zoznamu
            vItemColl.Add(new InfoItem() { Name = idNBU, Field = "NBU KCA3", State = eInfoItemState.Unchecked, Group = grpTRCA, Message = GetCertInfo(new X509Certificate2(Certificates.Properties.Resources.kcanbusr3_der)) });
            vItemColl.Add(new InfoItem() { Name = idValrotraCA, Field = "Valrotra CA", State = eInfoItemState.Unchecked, Group = grpTRCA, Message = GetCertInfo(new X509Certificate2(Certificates.Properties.Resources.disigca)) });
            vItemColl.Add(new InfoItem() { Name = idValrotraACA, Field = "Valrotra ACA do 31.12.2009", State = eInfoItemState.Unchecked, Group = grpICA, Message = GetCertInfo(new X509Certificate2(Certificates.Properties.Resources.aca_valrotra)) });
            vItemColl.Add(new InfoItem() { Name = idValrotraACA2, Field = "Valrotra ACA", State = eInfoItemState.Unchecked, Group = grpICA, Message = GetCertInfo(new X509Certificate2(Certificates.Properties.Resources.aca2_valrotra)) });
        }

        public override void Gather()
        {
            // Clearing first drops the personal-certificate rows of the previous run and resets
            // the four authority rows to Unchecked before the checks set them again.
            vItemColl.Clear();
            // naplnenie zoznamu
            vItemColl.Add(new InfoItem() { Name = idNBU, Field = "NBU KCA3", State = eInfoItemState.Unchecked, Group = grpTRCA, Message = GetCertInfo(new X509Certificate2(Certificates.Properties.Resources.kcanbusr3_der)) });
            vItemColl.Add(new InfoItem() { Name = idValrotraCA, Field = "Valrotra CA", State = eInfoItemState.Unchecked, Group = grpTRCA, Message = GetCertInfo(new X509Certificate2(Certificates.Properties.Resources.disigca)) });
            vItemColl.Add(new InfoItem() { Name = idValrotraACA, Field = "Valrotra ACA do 31.12.2009", State = eInfoItemState.Unchecked, Group = grpICA, Message = GetCertInfo(new X509Certificate2(Certificates.Properties.Resources.aca_valrotra)) });
            vItemColl.Add(new InfoItem() { Name = idValrotraACA2, Field = "Valrotra ACA", State = eInfoItemState.Unchecked, Group = grpICA, Message = GetCertInfo(new X509Certificate2(Certificates.Properties.Resources.aca2_valrotra)) });

            TryGatherInfo(CheckValrotraCA, grpTRCA, idValrotraCA);
            TryGatherInfo(CheckValrotraACA, grpTRCA, idValrotraACA);
            TryGatherInfo(CheckValrotraACA2, grpICA, idValrotraACA2);
            TryGatherInfo(CheckNBU, grpICA, idNBU);

            FillUserCerts();
            RiseEventGatherFinished(null);
        }



        /// <summary>
        /// Vyplni info o aktualne dostupnych certifikatoch z My store
        /// </summary>
        private void FillUserCerts()
        {
            // Reads the current user's personal (My) store read-only and only adds rows, so it
            // relies on Gather having cleared the old ones.
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);

            if (store.Certificates.Count == 0)
            {
                vItemColl.Add(new InfoItem() { Name = "noUserCert", Field = "No certificate found", State = eInfoItemState.Warning, Group = grpPersonal, Value = "No personal certificate found in user store." });
                return;
            }

            // idx makes the row Names userCert0, userCert1 and so on, unique within one Gather
            // because Gather clears the list first.
            int idx = 0;
            foreach (X509Certificate2 icert in store.Certificates)
            {
                eInfoItemState state = eInfoItemState.Warning;
                // Ok only when now lies strictly between NotBefore and NotAfter; a certificate
                // that has expired or is not yet valid stays a Warning, e.g. NotAfter one day in
                // the past gives Warning.
                if((icert.NotBefore < DateTime.Now) && (icert.NotAfter > DateTime.Now))
                {
                    state = eInfoItemState.Ok;
                }
                vItemColl.Add(new InfoItem() { 
                    Name = "userCert" + idx.ToString(), 
                    Field = parseCnFromSubject(icert.Subject), 
                    Value = parseCnFromSubject(icert.Issuer), 
                    Message = GetCertInfo(icert),
                    State = state,
                    Group = grpPersonal,
                    ImageIndex = icert.HasPrivateKey ? 1 : 0                    
                });
                idx++;
            }

            store.Close();
        }

        /// <summary>
        /// Formatuje spravu o certifikate v podobe podobnej Internet Exploreru
        /// </summary>
        private string GetCertInfo(X509Certificate2 pcert)
        {
            // Builds seven lines, serial through thumbprint, after a leading line break so the
            // details start on a line of their own; dates use DateTime's default formatting for
            // the current culture.
            string info = Environment.NewLine;
            info += "Serial: " + pcert.SerialNumber + Environment.NewLine;
            info += "Subject: " + pcert.Subject + Environment.NewLine;
            info += "Issuer: " + pcert.Issuer + Environment.NewLine;
            info += "Not Before: " + pcert.NotBefore + Environment.NewLine;
            info += "Not After: " + pcert.NotAfter + Environment.NewLine;
            info += "Has Private Key: " + pcert.HasPrivateKey.ToString() + Environment.NewLine;
            info += "Thumbprint: " + pcert.Thumbprint + Environment.NewLine;
            return info;

        }

        #region Check Certificates Installation

        /// <summary>
        /// The two root authorities are looked for in the user's Root store and the two
        /// intermediates in the CertificateAuthority store; Fix(string[]) installs each into the
        /// same store, so a store changed here must change there too.
        /// </summary>
        private void CheckNBU()
        {
            CheckCert(Certificates.Properties.Resources.kcanbusr3_der, StoreLocation.CurrentUser, StoreName.Root, idNBU); 
        }

        private void CheckValrotraCA()
        {
            CheckCert(Certificates.Properties.Resources.disigca, StoreLocation.CurrentUser, StoreName.Root, idValrotraCA);
        }

        private void CheckValrotraACA()
        {
            CheckCert(Certificates.Properties.Resources.aca_valrotra, StoreLocation.CurrentUser, StoreName.CertificateAuthority, idValrotraACA);
        }

        private void CheckValrotraACA2()
        {
            CheckCert(Certificates.Properties.Resources.aca2_valrotra, StoreLocation.CurrentUser, StoreName.CertificateAuthority, idValrotraACA2);
        }


        /// <summary>
        /// Marks the row named id Ok when a certificate with testedCert's thumbprint is in the
        /// given store, otherwise Repair, the state Fix() looks for. The row must already exist,
        /// which Gather ensures by adding it before the checks.
        /// </summary>
        private void CheckCert(byte[] testedCert, StoreLocation psloc, StoreName psname, string id)
        {
            X509Store store = new X509Store(psname, psloc);
            store.Open(OpenFlags.ReadOnly);

            X509Certificate2 cert = new X509Certificate2(testedCert);
            bool installed = false;

            foreach (X509Certificate2 icert in store.Certificates)
            {
                // A thumbprint is a hash of the whole encoded certificate, so one with the same
                // subject but other content does not count as installed; the loop stops at the
                // first match.
                if (cert.Thumbprint == icert.Thumbprint)
                {
                    installed = true;
                    break;
                }
            }

            InfoItem cii = vItemColl.FindItem(id);
            if (installed)
            {
                cii.State = eInfoItemState.Ok;
            }
            else
            {
                cii.State = eInfoItemState.Repair;
            }

            store.Close();
        }

        public static string parseCnFromSubject(string sub)
        {
            return parseCnFromSubject(sub, ",");
        }

        /// <summary>
        /// Returns the text after the first CN= (any case) up to the next separator, trimmed.
        /// Example: "CN=Test User, O=Example": CN= at 0, rest "Test User, O=Example", comma at 9,
        /// result "Test User". Without a later separator the whole rest is taken; without CN= the
        /// whole input comes back trimmed.
        /// </summary>
        public static string parseCnFromSubject(string sub, string separator)
        {
            // getting common name	
            string cn = sub;
            if (string.IsNullOrEmpty(sub))
            {
                return cn;
            }

            int idx = sub.IndexOf("CN=", System.StringComparison.OrdinalIgnoreCase);
            if (idx >= 0)
            {
                sub = sub.Substring(idx + 3);
                idx = sub.IndexOf(separator);
                if (idx > 0)
                {
                    sub = sub.Substring(0, idx);
                }
                cn = sub;
            }

            return cn.Trim();
        }

        #endregion

        /// <summary>
        /// Opens the store for writing, parses the certificate bytes and adds the result; any
        /// failure is thrown on to the caller.
        /// </summary>
        private static void InstallCertificate(byte[] certificate, StoreLocation psloc, StoreName psname)
        {
            try
            {
                X509Store store = new X509Store(psname, psloc);
                store.Open(OpenFlags.ReadWrite);
                X509Certificate2 toInstall;
                try
                {
                    toInstall = new X509Certificate2(certificate);

                }
                catch (Exception ex)
                {
                    throw ex;
                }
                store.Add(toInstall);
                store.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region ModuleBasic override

        /// <summary>
        /// Collects the ids whose rows are in Repair, a state set in this class only by CheckCert,
        /// and installs them. Before the first Gather all four rows are Unchecked, so nothing is
        /// installed.
        /// </summary>
        public override void Fix()
        {
            List<string> certsToFix = new List<string>();

            if (vItemColl.FindItem(idNBU).State == eInfoItemState.Repair)
            {
                certsToFix.Add(idNBU);
            }

            if (vItemColl.FindItem(idValrotraCA).State == eInfoItemState.Repair)
            {
                certsToFix.Add(idValrotraCA);
            }

            if (vItemColl.FindItem(idValrotraACA).State == eInfoItemState.Repair)
            {
                certsToFix.Add(idValrotraACA);
            }

            if (vItemColl.FindItem(idValrotraACA2).State == eInfoItemState.Repair)
            {
                certsToFix.Add(idValrotraACA2);
            }

            this.Fix(certsToFix.ToArray());
        }

        /// <summary>
        /// Installs in the given order and throws for an id it doesn't know. An exception stops the
        /// loop, leaving earlier certificates installed and later ones not. Row states are not
        /// updated here; they change on the next Gather.
        /// </summary>
        public override void Fix(string[] list)
        {
            foreach (string ttf in list)
            {
                switch (ttf)
                {
                    case idNBU :
                        InstallCertificate(Certificates.Properties.Resources.kcanbusr3_der, StoreLocation.CurrentUser, StoreName.Root);
                        break;

                    case idValrotraCA :
                        InstallCertificate(Certificates.Properties.Resources.disigca, StoreLocation.CurrentUser, StoreName.Root);
                        break;

                    case idValrotraACA :
                        InstallCertificate(Certificates.Properties.Resources.aca_valrotra, StoreLocation.CurrentUser, StoreName.CertificateAuthority);
                        break;

                    case idValrotraACA2 :
                        InstallCertificate(Certificates.Properties.Resources.aca2_valrotra, StoreLocation.CurrentUser, StoreName.CertificateAuthority);
                        break;

                    default :
                        throw new Exception(String.Format("Neexistuje identifikátor '{0}'.", ttf));
                }
            } 
        }

        #endregion
    }
}
