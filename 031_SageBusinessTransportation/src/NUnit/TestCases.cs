/*
 * NUnit fixture that runs the Migrator end to end against fixed map files, and also serves as its
 * progress sink. Each test builds a Migrator, points Initialize at one map file, then calls Setup
 * and Execute with the fixture itself. Progress therefore arrives through Max, Current and Status
 * and is written to the console. SetUp records a start time that TearDown turns into an
 * elapsed-time line, so every test prints its own duration.
 */
using System;
using System.Globalization;

using NUnit.Framework;

namespace Sage.Business.Transportation.NUnit
{
    [TestFixture]
    public class TestCases : IProgress
    {
        /// <summary>
        /// Backing fields for the IProgress properties; they hold only what the caller last
        /// assigned.
        /// </summary>
        int max;
        int current;
        string text;
        /// <summary>
        /// Set by Init before each test and read by Dispose, so the timing covers a single test
        /// rather than the whole fixture.
        /// </summary>
        DateTime starttime;


        [SetUp]
        public void Init()
        {
            // Runs before each test
            starttime = System.DateTime.Now;
        }
        [TearDown]
        public void Dispose()
        {
            // Runs after each test
            DateTime endTime = System.DateTime.Now;
            // Hours, Minutes and Seconds below are components, not totals: a run from 10:00:00 to
            // 11:02:05 prints 1hr 2min 5sec, and any whole days are dropped. The short time
            // strings omit seconds.
            TimeSpan length = endTime.Subtract(starttime);

            Console.WriteLine("Start time: {0}\nEnd time: {1}\n Process took {2}hr {3}min {4}sec.",
                                starttime.ToShortTimeString(),
                                endTime.ToShortTimeString(),
                                length.Hours.ToString(),
                                length.Minutes.ToString(),
                                length.Seconds.ToString());

        }

        [Test]
        public void TestB()
        {
            Migrator migrator = new Migrator();

            // Setup and Execute work from the map loaded here, so this call must come first; the
            // path is absolute, so the test needs that file on the machine running it.
            migrator.Initialize("c:\\test2253453.map");

            migrator.Setup(this);


            migrator.Execute(this);


        }
        [Test]
        public void TestC()
        {
            Migrator migrator = new Migrator();

            migrator.Initialize("c:\\xre.map");

            migrator.Setup(this);


            migrator.Execute(this);


        }
       
        [Test]
        public void TestToJc()
        {
            Migrator migrator = new Migrator();

            migrator.Initialize(@"d:\databases\testtojc.map");

            migrator.Setup(this);


            migrator.Execute(this);


        }

        [Test]
        public void TestToSql()
        {
            Migrator migrator = new Migrator();

            migrator.Initialize(@"d:\databases\testtosql.map");

            migrator.Setup(this);


            migrator.Execute(this);


        }
        [Test]
        public void TestToJcSql()
        {
            Migrator migrator = new Migrator();

            migrator.Initialize(@"d:\databases\testtojcsql.map");

            migrator.Setup(this);


            migrator.Execute(this);


        }

        [Test]
        public void TestMapping()
        {
            Migrator migrator = new Migrator();

            migrator.Initialize(@"d:\databases\testmapping.map");

            migrator.Setup(this);


            migrator.Execute(this);


        }


        [Test]
        public void TestCombining()
        {
            Migrator migrator = new Migrator();

            migrator.Initialize(@"d:\databases\testcombining.map");

            migrator.Setup(this);


            migrator.Execute(this);


        }
        [Test]
        public void TestConflictsToJc()
        {
            Migrator migrator = new Migrator();

            migrator.Initialize(@"d:\databases\testconflictstojc2.map");

            migrator.Setup(this);


            migrator.Execute(this);


        }

        [Test]
        public void TestConflicts()
        {
            Migrator migrator = new Migrator();

            migrator.Initialize(@"d:\databases\testconflicts.map");

            migrator.Setup(this);


            migrator.Execute(this);


        }


        public int Max
        {
            get
            {
                return max;
            }
            set
            {
                max = value;
            }
        }

        public int Current
        {
            get
            {
                return current;
            }
            set
            {
                current = value;
                // Each assignment prints one line, e.g. Max 40 then Current 3 gives "3 of 40"; if
                // Max has not been set yet, the total prints as 0.
                Console.WriteLine(string.Format(CultureInfo.CurrentCulture, "{0} of {1}", current, max));
            }
        }

        public string Status
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
                Console.WriteLine(text);
            }
        }
    }
}
