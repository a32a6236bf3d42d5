using Sage.MINOVIO.DataConnectionProvider;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;
using Sage.Configuration;

namespace Sage.MINOVIO.CloudIntegration.Common
{
    // Inside the namespace, the name would otherwise be the enclosing Sage.MINOVIO.DataConnectionProvider namespace.
    using DataConnectionProvider = Sage.MINOVIO.DataConnectionProvider.DataConnectionProvider;

    /// <summary>
    /// This class implements the ELNETIA interface to get the list of jobs, sub-jobs etc
    /// </summary>
    public class EntityRetriever : IEntityRetrieval, IEntityRetrievalV2
    {
        private static string sharedPath = PathRegistrar.ResolveUrl("tspath://shared");

        public GetJobsResponse GetJobs(string username, SecureString password, string dataFolderPath, string hashValue)
        {
            AppDomain.CurrentDomain.AssemblyResolve += AssemblyResolveHandler;
            Job[] jobs = null;
            List<ErrorInformation> errors = new List<ErrorInformation>();
            List<string> warnings = new List<string>();

            bool encounteredException = true;
            CheckDataFolder(dataFolderPath, errors, ref encounteredException);
            if (encounteredException)
            {
                using (DataConnectionProvider dataConnectionProvider = new DataConnectionProvider(username, password, dataFolderPath))
                {
                    try
                    {
                        dataConnectionProvider.EstablishConnection();

                        //Whenever a BOI request is made, scripts are compiled. At run-time, this combined with an overly secure
                        //RLS for the Job table (CMEW) resulted into run-time exceptions. In order to overcome this, UAC is
                        //being disabled at the start of this list provider, to make sure for the whole of this transaction,
                        //RLS checking is disabled and a massive amount of data is returned.
                        DataConnectionProvider.SetRecordLevelSecurityFlag(false);

                        jobs = ListProvider.GetJobs();
                    }
                    catch (Exception e)
                    {
                        CloudUtility.FormatExceptionText(e, "", ref errors, ref warnings);
                        encounteredException = false;
                    }
                }
            }

            if (encounteredException)
            {
                var hash = HashCode.GenerateHashCode(jobs).ToString();
                var bypass = hash != hashValue;
                if (!bypass)
                {
                    jobs = new List<Job>().ToArray();
                }
                return new GetJobsResponse(warnings, hash, !bypass, jobs);
            }
            return new GetJobsResponse(errors, TimeSpan.FromMinutes(5), warnings);
        }


        private static void CheckDataFolder(string dataFolderPath, List<ErrorInformation> errors, ref bool success)
        {
            if (string.IsNullOrEmpty(dataFolderPath) || !Directory.Exists(dataFolderPath))
            {
                if (dataFolderPath == null)
                    dataFolderPath = "";

                string error = string.Format(StringResource.PathForCompanyError, dataFolderPath);
                errors.Add(new ErrorInformation(error, error));
                success = false;
            }
        }

        public EntityContainer<SubJob> GetSubJobs(string userName, SecureString password, string dataFolderPath, string hashValue)
        {
            AppDomain.CurrentDomain.AssemblyResolve += AssemblyResolveHandler;
            SubJob[] subjobs = null;

            List<ErrorInformation> errors = new List<ErrorInformation>();
            List<string> warnings = new List<string>();

            bool encounteredException = true;
            CheckDataFolder(dataFolderPath, errors, ref encounteredException);
            if (encounteredException)
            {
                using (DataConnectionProvider dataConnectionProvider = new DataConnectionProvider(userName, password, dataFolderPath))
                {
                    try
                    {
                        dataConnectionProvider.EstablishConnection();

                        //Whenever a BOI request is made, scripts are compiled. At run-time, this combined with an overly secure
                        //RLS for the Job table (CMEW) resulted into run-time exceptions. In order to overcome this, UAC is
                        //being disabled at the start of this list provider, to make sure for the whole of this transaction,
                        //RLS checking is disabled and a massive amount of data is returned.
                        DataConnectionProvider.SetRecordLevelSecurityFlag(false);

                        subjobs = ListProvider.GetSubJobs();
                    }
                    catch (Exception e)
                    {
                        CloudUtility.FormatExceptionText(e, "", ref errors, ref warnings);
                        encounteredException = false;
                    }
                }
            }

            if (encounteredException)
            {
                var hash = HashCode.GenerateHashCode(subjobs).ToString();
                var bypass = hash != hashValue;
                if (!bypass)
                {
                    return new EntityContainer<SubJob>(new string[0], hash, !bypass, new SubJob[0]);
                }
                return new EntityContainer<SubJob>(warnings, hash, !bypass, subjobs);
            }
            return new EntityContainer<SubJob>(errors, TimeSpan.FromMinutes(5), warnings);
        }


        public EntityContainer<CostCode> GetCostCodes(string userName, SecureString password, string dataFolderPath, string hashValue)
        {
            AppDomain.CurrentDomain.AssemblyResolve += AssemblyResolveHandler;
            CostCode[] codes = null;

            List<ErrorInformation> errors = new List<ErrorInformation>();
            List<string> warnings = new List<string>();

            bool encounteredException = true;
            CheckDataFolder(dataFolderPath, errors, ref encounteredException);
            if (encounteredException)
            {
                using (DataConnectionProvider dataConnectionProvider = new DataConnectionProvider(userName, password, dataFolderPath))
                {
                    try
                    {
                        dataConnectionProvider.EstablishConnection();

                        //Whenever a BOI request is made, scripts are compiled. At run-time, this combined with an overly secure
                        //RLS for the Job table (CMEW) resulted into run-time exceptions. In order to overcome this, UAC is
                        //being disabled at the start of this list provider, to make sure for the whole of this transaction,
                        //RLS checking is disabled and a massive amount of data is returned.
                        DataConnectionProvider.SetRecordLevelSecurityFlag(false);

                        codes = ListProvider.GetCostCodes();
                    }
                    catch (Exception e)
                    {
                        CloudUtility.FormatExceptionText(e, "", ref errors, ref warnings);
                        encounteredException = false;
                    }
                }
            }

            if (encounteredException)
            {
                var hash = HashCode.GenerateHashCode(codes).ToString();
                var bypass = hash != hashValue;

                if (!bypass)
                {
                    return new EntityContainer<CostCode>(new string[0], hash, !bypass, new CostCode[0]);
                }
                return new EntityContainer<CostCode>(warnings, hash, !bypass, codes);
            }
            return new EntityContainer<CostCode>(errors, TimeSpan.FromMinutes(5), warnings);
        }


        public EntityContainer<Category> GetCategories(string userName, SecureString password, string dataFolderPath, string hashValue)
        {
            AppDomain.CurrentDomain.AssemblyResolve += AssemblyResolveHandler;
            Category[] categories = null;

            List<ErrorInformation> errors = new List<ErrorInformation>();
            List<string> warnings = new List<string>();

            bool encounteredException = true;
            CheckDataFolder(dataFolderPath, errors, ref encounteredException);
            if (encounteredException)
            {
                using (var dataConnectionProvider = new DataConnectionProvider(userName, password, dataFolderPath))
                {
                    try
                    {
                        dataConnectionProvider.EstablishConnection();

                        //Whenever a BOI request is made, scripts are compiled. At run-time, this combined with an overly secure
                        //RLS for the Job table (CMEW) resulted into run-time exceptions. In order to overcome this, UAC is
                        //being disabled at the start of this list provider, to make sure for the whole of this transaction,
                        //RLS checking is disabled and a massive amount of data is returned.
                        DataConnectionProvider.SetRecordLevelSecurityFlag(false);

                        categories = ListProvider.GetCategories();
                    }
                    catch (Exception e)
                    {
                        CloudUtility.FormatExceptionText(e, "", ref errors, ref warnings);
                        encounteredException = false;
                    }
                }
            }

            if (encounteredException)
            {
                var hash = HashCode.GenerateHashCode(categories).ToString();
                var bypass = hash != hashValue;
                if (!bypass)
                {
                    return new EntityContainer<Category>(new string[0], hash, !bypass, new Category[0]);
                }
                return new EntityContainer<Category>(warnings, hash, !bypass, categories);
            }
            return new EntityContainer<Category>(errors, TimeSpan.FromMinutes(5), warnings);
        }


        public EntityContainer<Employee> GetEmployees(string userName, SecureString password, string dataFolderPath, string hashValue)
        {
            AppDomain.CurrentDomain.AssemblyResolve += AssemblyResolveHandler;
            Employee[] employees = null;

            List<ErrorInformation> errors = new List<ErrorInformation>();
            List<string> warnings = new List<string>();

            bool encounteredException = true;
            CheckDataFolder(dataFolderPath, errors, ref encounteredException);
            if (encounteredException)
            {
                using (DataConnectionProvider dataConnectionProvider = new DataConnectionProvider(userName, password, dataFolderPath))
                {
                    try
                    {
                        dataConnectionProvider.EstablishConnection();

                        //Whenever a BOI request is made, scripts are compiled. At run-time, this combined with an overly secure
                        //RLS for the Job table (CMEW) resulted into run-time exceptions. In order to overcome this, UAC is
                        //being disabled at the start of this list provider, to make sure for the whole of this transaction,
                        //RLS checking is disabled and a massive amount of data is returned.
                        DataConnectionProvider.SetRecordLevelSecurityFlag(false);

                        employees = ListProvider.GetEmployees();
                    }
                    catch (Exception e)
                    {
                        CloudUtility.FormatExceptionText(e, "", ref errors, ref warnings);
                        encounteredException = false;
                    }
                }
            }

            if (encounteredException)
            {
                var hash = HashCode.GenerateHashCode(employees).ToString();
                var bypass = hash != hashValue;
                if (!bypass)
                {
                    return new EntityContainer<Employee>(new string[0], hash, !bypass, new Employee[0]);
                }
                return new EntityContainer<Employee>(warnings, hash, !bypass, employees);
            }
            return new EntityContainer<Employee>(errors, TimeSpan.FromMinutes(5), warnings);
        }

        /// <param name="userName">Username for accessing the ELNETIA</param>
        /// <param name="password">Password for user accessing the ELNETIA</param>
        /// <param name="dataFolderPath">Absolute file location of the ELNETIA company to extract data from</param>
        /// <param name="hashValue">Hash value for entity at previous extraction</param>
        public EntityContainer<PayType> GetPayTypes(string userName, SecureString password, string dataFolderPath, string hashValue)
        {

            AppDomain.CurrentDomain.AssemblyResolve += AssemblyResolveHandler;
            PayType[] payTypes = null;

            List<ErrorInformation> errors = new List<ErrorInformation>();
            List<string> warnings = new List<string>();

            bool encounteredException = true;
            CheckDataFolder(dataFolderPath, errors, ref encounteredException);
            if (encounteredException)
            {
                using (var dataConnectionProvider = new DataConnectionProvider(userName, password, dataFolderPath))
                {
                    try
                    {
                        dataConnectionProvider.EstablishConnection();
                        DataConnectionProvider.SetRecordLevelSecurityFlag(false); //necessary for removing security to get the data back
                        payTypes = ListProvider.GetPayTypes();
                    }
                    catch (Exception e)
                    {
                        CloudUtility.FormatExceptionText(e, "", ref errors, ref warnings);
                        encounteredException = false;
                    }
                }
            }

            if (encounteredException)
            {
                var hash = HashCode.GenerateHashCode(payTypes).ToString();
                var bypass = hash != hashValue;
                if (!bypass)
                {
                    return new EntityContainer<PayType>(new string[0], hash, !bypass, new PayType[0]);
                }
                return new EntityContainer<PayType>(warnings, hash, !bypass, payTypes);
            }
            return new EntityContainer<PayType>(errors, TimeSpan.FromMinutes(5), warnings);
        }


        public EntityContainer<Certification> GetCertifications(string userName, SecureString password, string dataFolderPath, string hashValue)
        {
            AppDomain.CurrentDomain.AssemblyResolve += AssemblyResolveHandler;
            Certification[] certificates = null;

            List<ErrorInformation> errors = new List<ErrorInformation>();
            List<string> warnings = new List<string>();

            bool encounteredException = true;
            CheckDataFolder(dataFolderPath, errors, ref encounteredException);
            if (encounteredException)
            {
                using (DataConnectionProvider dataConnectionProvider = new DataConnectionProvider(userName, password, dataFolderPath))
                {
                    try
                    {
                        dataConnectionProvider.EstablishConnection();

                        //Whenever a BOI request is made, scripts are compiled. At run-time, this combined with an overly secure
                        //RLS for the Job table (CMEW) resulted into run-time exceptions. In order to overcome this, UAC is
                        //being disabled at the start of this list provider, to make sure for the whole of this transaction,
                        //RLS checking is disabled and a massive amount of data is returned.
                        DataConnectionProvider.SetRecordLevelSecurityFlag(false);

                        certificates = ListProvider.GetCertifications();
                    }
                    catch (Exception e)
                    {
                        CloudUtility.FormatExceptionText(e, "", ref errors, ref warnings);
                        encounteredException = false;
                    }
                }
            }

            if (encounteredException)
            {
                var hash = HashCode.GenerateHashCode(certificates).ToString();
                var bypass = hash != hashValue;
                if (!bypass)
                {
                    return new EntityContainer<Certification>(new string[0], hash, !bypass, new Certification[0]);
                }
                return new EntityContainer<Certification>(warnings, hash, !bypass, certificates);
            }
            return new EntityContainer<Certification>(errors, TimeSpan.FromMinutes(5), warnings);
        }


        public EntityContainer<Equipment> GetEquipments(string userName, SecureString password, string dataFolderPath, string hashValue)
        {
            AppDomain.CurrentDomain.AssemblyResolve += AssemblyResolveHandler;
            Equipment[] equipments = null;

            List<ErrorInformation> errors = new List<ErrorInformation>();
            List<string> warnings = new List<string>();

            bool encounteredException = true;
            CheckDataFolder(dataFolderPath, errors, ref encounteredException);
            if (encounteredException)
            {
                using (DataConnectionProvider dataConnectionProvider = new DataConnectionProvider(userName, password, dataFolderPath))
                {
                    try
                    {
                        dataConnectionProvider.EstablishConnection();

                        //Whenever a BOI request is made, scripts are compiled. At run-time, this combined with an overly secure
                        //RLS for the Job table (CMEW) resulted into run-time exceptions. In order to overcome this, UAC is
                        //being disabled at the start of this list provider, to make sure for the whole of this transaction,
                        //RLS checking is disabled and a massive amount of data is returned.
                        DataConnectionProvider.SetRecordLevelSecurityFlag(false);

                        equipments = ListProvider.GetEquipments();
                    }
                    catch (Exception e)
                    {
                        CloudUtility.FormatExceptionText(e, "", ref errors, ref warnings);
                        encounteredException = false;
                    }
                }
            }

            if (encounteredException)
            {
                var hash = HashCode.GenerateHashCode(equipments).ToString();
                var bypass = hash != hashValue;
                if (!bypass)
                {
                    return new EntityContainer<Equipment>(new string[0], hash, !bypass, new Equipment[0]);
                }
                return new EntityContainer<Equipment>(warnings, hash, !bypass, equipments);
            }
            return new EntityContainer<Equipment>(errors, TimeSpan.FromMinutes(5), warnings);
        }


        public EntityContainer<EquipmentCostCode> GetEquipmentCostCodes(string userName, SecureString password, string dataFolderPath, string hashValue)
        {
            AppDomain.CurrentDomain.AssemblyResolve += AssemblyResolveHandler;
            EquipmentCostCode[] equipmentCostCodes = null;

            List<ErrorInformation> errors = new List<ErrorInformation>();
            List<string> warnings = new List<string>();

            bool encounteredException = true;
            CheckDataFolder(dataFolderPath, errors, ref encounteredException);
            if (encounteredException)
            {
                using (DataConnectionProvider dataConnectionProvider = new DataConnectionProvider(userName, password, dataFolderPath))
                {
                    try
                    {
                        dataConnectionProvider.EstablishConnection();

                        //Whenever a BOI request is made, scripts are compiled. At run-time, this combined with an overly secure
                        //RLS for the Job table (CMEW) resulted into run-time exceptions. In order to overcome this, UAC is
                        //being disabled at the start of this list provider, to make sure for the whole of this transaction,
                        //RLS checking is disabled and a massive amount of data is returned.
                        DataConnectionProvider.SetRecordLevelSecurityFlag(false);

                        equipmentCostCodes = ListProvider.GetEquipmentCostCodes();
                    }
                    catch (Exception e)
                    {
                        CloudUtility.FormatExceptionText(e, "", ref errors, ref warnings);
                        encounteredException = false;
                    }
                }
            }

            if (encounteredException)
            {
                var hash = HashCode.GenerateHashCode(equipmentCostCodes).ToString();
                var bypass = hash != hashValue;
                if (!bypass)
                {
                    return new EntityContainer<EquipmentCostCode>(new string[0], hash, !bypass, new EquipmentCostCode[0]);
                }
                return new EntityContainer<EquipmentCostCode>(warnings, hash, !bypass, equipmentCostCodes);
            }
            return new EntityContainer<EquipmentCostCode>(errors, TimeSpan.FromMinutes(5), warnings);
        }
        /// <param name="username">Username for accessing the ELNETIA</param>
        /// <param name="password">Password for user accessing the ELNETIA</param>
        /// <param name="dataFolderPath">Absolute file location of the ELNETIA company to extract data from</param>
        /// <param name="hashValue">OPTIONAL: Hash value for entity at previous extraction</param>
        public GetVendorsResponse GetVendors(string username, SecureString password,
            string dataFolderPath, string hashValue)
        {
            AppDomain.CurrentDomain.AssemblyResolve += AssemblyResolveHandler;
            List<ErrorInformation> errors = new List<ErrorInformation>();
            List<string> warnings = new List<string>();

            bool encounteredException = true;
            Vendor[] vendors = null;
            CheckDataFolder(dataFolderPath, errors, ref encounteredException);
            if (encounteredException == true)
            {
                using (DataConnectionProvider dataConnectionProvider = new DataConnectionProvider(username, password, dataFolderPath))
                {
                    try
                    {
                        dataConnectionProvider.EstablishConnection();
                        vendors = APVendorListProvider.GetVendors();
                    }
                    catch (Exception e)
                    {
                        CloudUtility.FormatExceptionText(e, "", ref errors, ref warnings);
                        encounteredException = false;
                    }
                }
            }

            if (encounteredException)
            {
                var hash = HashCode.GenerateHashCode(vendors).ToString();
                var bypass = hash != hashValue; //If the data has not changed since last extraction, force the optional parameters to be null
                if (!bypass)
                {
                    vendors = new List<Vendor>().ToArray();
                }
                return new GetVendorsResponse(warnings, hash, !bypass, vendors);
            }
            else
            {
                return new GetVendorsResponse(errors, TimeSpan.FromMinutes(5), warnings);
            }
        }

        private static System.Reflection.Assembly AssemblyResolveHandler(object sender, ResolveEventArgs e)
        {
            System.Reflection.Assembly dependency = null;

            try
            {
                string[] parts = e.Name.Split(',');
                if (!parts[0].EndsWith("resources"))
                {
                    dependency = System.Reflection.Assembly.LoadFrom(sharedPath + "\\" + parts[0] + ".dll");
                }
            }
            catch
            {
            }
            return dependency;
        }


        public GetContactsResponse GetContacts(string username, SecureString password, string dataFolderPath, string hashValue)
        {
            AppDomain.CurrentDomain.AssemblyResolve += AssemblyResolveHandler;
            List<ErrorInformation> errors = new List<ErrorInformation>();
            List<string> warnings = new List<string>();
            bool encounteredException = true;
            PersonContact[] personContact = null;
            CompanyContact[] companyContact = null;
            CheckDataFolder(dataFolderPath, errors, ref encounteredException);
            if (encounteredException)
            {
                using (DataConnectionProvider dataConnectionProvider = new DataConnectionProvider(username, password, dataFolderPath))
                {
                    try
                    {
                        dataConnectionProvider.EstablishConnection();
                        ABContactListProvider.GetContacts(ref personContact, ref companyContact);
                    }
                    catch (Exception e)
                    {
                        CloudUtility.FormatExceptionText(e, "", ref errors, ref warnings);
                        encounteredException = false;
                    }
                }
            }
            if (encounteredException)
            {
                var hash = (HashCode.GenerateHashCode(personContact) + HashCode.GenerateHashCode(companyContact)).ToString();
                var bypass = hash != hashValue; //If the data has not changed since last extraction, force the optional parameters to be null
                if (!bypass)
                {
                    companyContact = new List<CompanyContact>().ToArray();
                    personContact = new List<PersonContact>().ToArray();
                }
                return new GetContactsResponse(warnings.ToArray(), hash, !bypass, companyContact, personContact);
            }
            return new GetContactsResponse(errors, TimeSpan.FromMinutes(5), warnings);
        }

        public EntityContainer<EmployeeV2> GetEmployeesV2(string userName, SecureString password, string connectionInformation, string hashValue)
        {
            AppDomain.CurrentDomain.AssemblyResolve += AssemblyResolveHandler;
            EmployeeV2[] employees = null;

            List<ErrorInformation> errors = new List<ErrorInformation>();
            List<string> warnings = new List<string>();

            bool encounteredException = true;
            CheckDataFolder(connectionInformation, errors, ref encounteredException);
            if (encounteredException)
            {
                using (DataConnectionProvider dataConnectionProvider = new DataConnectionProvider(userName, password, connectionInformation))
                {
                    try
                    {
                        dataConnectionProvider.EstablishConnection();

                        //Whenever a BOI request is made, scripts are compiled. At run-time, this combined with an overly secure
                        //RLS for the Job table (CMEW) resulted into run-time exceptions. In order to overcome this, UAC is
                        //being disabled at the start of this list provider, to make sure for the whole of this transaction,
                        //RLS checking is disabled and a massive amount of data is returned.
                        DataConnectionProvider.SetRecordLevelSecurityFlag(false);

                        employees = ListProvider.GetEmployeesV2();
                    }
                    catch (Exception e)
                    {
                        CloudUtility.FormatExceptionText(e, "", ref errors, ref warnings);
                        encounteredException = false;
                    }
                }
            }

            if (encounteredException)
            {
                var hash = HashCode.GenerateHashCode(employees).ToString();
                var bypass = hash != hashValue;
                if (!bypass)
                {
                    return new EntityContainer<EmployeeV2>(new string[0], hash, !bypass, new EmployeeV2[0]);
                }
                return new EntityContainer<EmployeeV2>(warnings, hash, !bypass, employees);
            }
            return new EntityContainer<EmployeeV2>(errors, TimeSpan.FromMinutes(5), warnings);
        }

        public EntityContainer<Union> GetUnions(string userName, SecureString password, string connectionInformation, string hashValue)
        {
            AppDomain.CurrentDomain.AssemblyResolve += AssemblyResolveHandler;
            Union[] unions = null;

            List<ErrorInformation> errors = new List<ErrorInformation>();
            List<string> warnings = new List<string>();

            bool encounteredException = true;
            CheckDataFolder(connectionInformation, errors, ref encounteredException);
            if (encounteredException)
            {
                using (DataConnectionProvider dataConnectionProvider = new DataConnectionProvider(userName, password, connectionInformation))
                {
                    try
                    {
                        dataConnectionProvider.EstablishConnection();

                        //Whenever a BOI request is made, scripts are compiled. At run-time, this combined with an overly secure
                        //RLS for the Job table (CMEW) resulted into run-time exceptions. In order to overcome this, UAC is
                        //being disabled at the start of this list provider, to make sure for the whole of this transaction,
                        //RLS checking is disabled and a massive amount of data is returned.
                        DataConnectionProvider.SetRecordLevelSecurityFlag(false);

                        unions = ListProvider.GetUnions();
                    }
                    catch (Exception e)
                    {
                        CloudUtility.FormatExceptionText(e, "", ref errors, ref warnings);
                        encounteredException = false;
                    }
                }
            }

            if (encounteredException)
            {
                var hash = HashCode.GenerateHashCode(unions).ToString();
                var bypass = hash != hashValue;
                if (!bypass)
                {
                    return new EntityContainer<Union>(new string[0], hash, !bypass, new Union[0]);
                }
                return new EntityContainer<Union>(warnings, hash, !bypass, unions);
            }
            return new EntityContainer<Union>(errors, TimeSpan.FromMinutes(5), warnings);
        }

        [Serializable]
        public class EntryRetrieverException : Exception
        {
            public EntryRetrieverException(string message)
                : base(message)
            { }

            public EntryRetrieverException(string message, Exception innerException)
                : base(message, innerException)
            { }

            protected EntryRetrieverException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            { }
        }
    }
}
