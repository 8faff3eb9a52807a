/*
 * Collects sign-up fields from a bound view into one User, checks them through that User's prompt
 * methods and posts a copy to the backend register endpoint. The write-only properties push each
 * field into the User, which is held for the page's lifetime. SignUpCommand runs validation before
 * any request is sent, and a failed check leaves the request unsent. On a success status, the
 * email and password go into secure storage, the app navigates to the LogIn route, and both
 * entries are removed once that navigation completes. A failure status or a thrown error shows an
 * alert instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using ObleVel.Views;
using ObleVel.Models;
using Newtonsoft.Json;
using System.Text.Json;

namespace ObleVel.ViewModels
{
    public class SignUpViewModel : BaseViewModel
    {

        private Command _signUpCommand;
        private Command _loginCommand;
        private Command _tapCommand;

        //This is where the SignUp Save Operation happens
        public Command SignUpCommand { get => _signUpCommand; set => _signUpCommand = value; }
        public Command LoginCommand { get => _loginCommand; set => _loginCommand = value; }
        public Command TapCommand { get => _tapCommand; set => _tapCommand = value; }

        /// <summary>
        /// The one User that every setter writes into and that SignUpClicked and ValidationMethod
        /// read. The constructor creates it before any binding can run a setter.
        /// </summary>
        User user;
        bool SignUpSuccess;

        //Validation Booleans
        bool emailValid;
        bool passwordValid;
        bool firstNameValid;
        bool lastNameValid;
        bool matchingPasswords;
        bool isTermsToggled;
        bool isToggled;


        //Public Accessor of Email Validation
        public bool EmailValid
        {
            set
            {
                emailValid = value;
            }
        }


        public bool PasswordValid
        {
            set
            {
                passwordValid = value;
            }
        }


        public bool FirstNameValid
        {
            set
            {
                firstNameValid = value;
            }
        }


        public bool LastNameValid
        {
            set
            {
                lastNameValid = value;
            }
        }


        public bool MatchingPasswords
        {
            set
            {
                matchingPasswords = value;
            }
        }


        /// <summary>
        /// Besides recording the switch, this writes the choice into the User, so it is carried
        /// into the registration payload.
        /// </summary>
        public bool IsTermsToggled
        {
            set
            {
                isTermsToggled = value;
                user.TermsAccepted = value;
            }
        }


        /// <summary>
        /// Set by ValidationMethod from the fifth UserPrompt entry and cleared again after a
        /// successful registration.
        /// </summary>
        public bool IsToggled
        {
            set
            {
                isToggled = value;
            }
        }


        public SignUpViewModel()
        {
            // Must come first, since every field setter and IsTermsToggled write into this object.
            user = new User();

            //CommandBinding for the SignUp and Login buttons
            LoginCommand = new Command(GotoLogin);
            // Command hands its parameter to SignUpClicked, which does not use it.
            SignUpCommand = new Command(SignUpClicked);

        }



        /// <summary>
        /// Uses the same relative LogIn route that a successful sign-up navigates to.
        /// </summary>
        async void GotoLogin()
        {
            await Shell.Current.GoToAsync("LogIn");
        }


        async void SignUpClicked(object obj)
        {

            // A missing or invalid field is marked and nothing is sent.
            if (!await ValidationMethod())
            {
                return;
            }

            try
            {

                using HttpClient client = new();

                //This is for the SignUp
                var user = new User
                {

                    Email = this.user.Email,
                    FCMID = this.user.FCMID,
                    LastName = this.user.LastName,
                    FirstName = this.user.FirstName,
                    Password = this.user.Password,
                    TermsAccepted = this.user.TermsAccepted

                };

                //Auth Operation
                AuthenticationManager AM = new AuthenticationManager();

                // Route and flag are set on a new local AuthenticationManager. The flag is the
                // text True until a success status switches it to False.
                AM.RedirectLogin = "LogIn";
                AM.SignUpSuccessForLogin = "True";

                // The body is a copy of the stored User with six fields set, so Password1 is not
                // copied over. PostAsJsonAsync serializes it with System.Text.Json web defaults.
                var response = await client.PostAsJsonAsync(Constants.BackendUrl + "register", user);
                

                // Every non-success status, whatever its code, gives the same Invalid Details
                // alert and no navigation.
                if (response.IsSuccessStatusCode)
                {
                    //Save the login data into a storage
                    await SecureStorage.Default.SetAsync("Email", user.Email);
                    // The entries last only for the navigation that follows, since they are
                    // removed right after GoToAsync returns.
                    await SecureStorage.Default.SetAsync("Password", user.Password);


                    //Logotype checkbox binding to false value to invoke method
                    IsToggled = false;

                    //Bool cycling for sending information back to LoginPage
                    SignUpSuccess = true;
                    AM.SignUpSuccessForLogin = "False";

                    // Awaited, so the storage removal below runs only after navigation has
                    // finished.
                    await Shell.Current.GoToAsync("LogIn");

                    //Storage clearing for next login session
                    SecureStorage.Default.Remove("Email");
                    SecureStorage.Default.Remove("Password");


                }
                else
                {

                    await Shell.Current.DisplayAlert("SignUp Error", "Invalid Details", "OK");

                }

             }
            catch (Exception e)
            {
                // Catches failures from the request, secure storage or navigation.
                // ValidationMethod runs before the try, so its errors are outside this catch.
                await Shell.Current.DisplayAlert("SignUp Error", e.Message, "OK");
            }

}

   



        /// <summary>
        /// Write-only, like the other field setters. The view pushes text in, and it is read back
        /// only through the User object.
        /// </summary>
        public string Email
        {
            set
            {
                //Email is saved when the value changes
                if (user?.Email != value)
                {
                    user.Email = value;
                }
            }
        }

        public string Password
        {
            set
            {
                //Password is saved when the value changes
                if (user?.Password != value)
                {
                    user.Password = value;
                }
            }
        }

        /// <summary>
        /// The password typed again, which must match Password.
        /// </summary>
        public string Password1
        {
            set
            {
                if (user?.Password1 != value)
                {
                    user.Password1 = value;
                }
            }
        }

        public string FCMID
        {
            set
            {
                //FCMID is saved when the value changes
                if (user?.FCMID != value)
                {
                    user.FCMID = value;
                }

            }
        }


        public string FirstName
        {
            set
            {
                //FName is saved when the value changes
                if (user?.FirstName != value)
                {
                    user.FirstName = value;
                }
               
            }
        }

        public string LastName
        {
            set
            {
                //LName is saved when the value changes
                if (user?.LastName != value)
                {
                    user.LastName = value;
                }
               

            }
        }


 
  
        /// <summary>
        /// Sets the validity flags from the User prompt arrays and goes back to the sign-up page if
        /// any check failed; true when every check passed.
        /// </summary>
        async Task<bool> ValidationMethod()
        {

            // Index 0 or 1 of the password prompt counts as passed only when it is non-null; both
            // indexes must exist, or the indexing throws.
            string[] misMatchPassword = user.PasswordPrompt();
            bool[] userPromptArr = user.UserPrompt();
            // Seven slots, all starting false. Slots 0 and 1 take the password prompt entries, and
            // slots 2 to 6 take UserPrompt entries 0 to 4.
            bool[] promptChecker = { false, false, false, false, false, false,false };


            //Validation Loop over the values inside the array
            for (var i = 0; i < misMatchPassword.Length; i++)
            {
                if (misMatchPassword[0] != null)
                {
                    promptChecker[0] = true;
                }
                else
                {
                    promptChecker[0] = false;
                }


                if (misMatchPassword[1] != null)
                {
                    promptChecker[1] = true;
                }
                else
                {
                    promptChecker[1] = false;
                }
            }

            //UserPrompt checking loop to be done individually for the various components;

            if (userPromptArr[0] == true)
            {
                FirstNameValid = true;
                promptChecker[2] = true;
            }
            else
            {
                FirstNameValid = false;
                promptChecker[2] = false;
            }

            if (userPromptArr[1] == true)
            {
                LastNameValid = true;
                promptChecker[3] = true;
            }
            else
            {
                LastNameValid = false;
                promptChecker[3] = false;
            }

            if (userPromptArr[2] == true)
            {
                EmailValid = true;
                promptChecker[4] = true;
            }
            else
            {
                EmailValid = false;
                promptChecker[4] = false;
            }

            if (userPromptArr[3] == true)
            {
                PasswordValid = true;
                promptChecker[5] = true;
            }
            else
            {
                PasswordValid = false;
                promptChecker[5] = false;
            }

            if (userPromptArr[4] == true)
            {
                IsToggled = true;
                promptChecker[6] = true;
            }
            else
            {
                IsToggled = false;
                promptChecker[6] = false;
            }

            // On any failed slot the app goes to the SignUpPage route before returning false, and
            // SignUpClicked then returns without posting.
            if (promptChecker.Contains(false))
            {
                await Shell.Current.GoToAsync("SignUpPage");
            }

            // True only when all seven slots passed.
            return !promptChecker.Contains(false);



        }



    }

}
