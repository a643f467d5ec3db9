/*
 * Defines the user record that UserClass reads from and saves to the context, with validation
 * attributes that MVC model binding checks, plus a Remote rule that has the CheckEmail action of
 * the Login controller validate Email from the client.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace MvcApplication1.Models
{
    public class User
    {
        public int Id{ get; set; }
        [Required(ErrorMessage = "Username field is required")]
        public string Name { get; set; }


        [DataType(DataType.EmailAddress)]
        [Required(ErrorMessage = "Email field is required")]
        [Remote("CheckEmail","Login",ErrorMessage = "Please Enter unique email it is already in use")]
        public string Email { get; set; }



        [DataType(DataType.Password)]
        [Required(ErrorMessage = "Password field is required")]
        public string Password { get; set; }


        /// <summary>
        /// confirm must equal Password to validate; UserClass.placePicture copies Password into it
        /// before saving.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Compare("Password", ErrorMessage = "Passwords are not match")]
        [Required(ErrorMessage= "Please confirm your Password")]
        public string confirm { get; set; }



        [Required(ErrorMessage = "Address field is required")]
        public string Address { get; set; }



        /// <summary>
        /// Separate from Name; UserClass.getUser(string) matches on this field.
        /// </summary>
        [Required(ErrorMessage = "UserName field is required")]
        public string Username { get; set; }



        public int Status { get; set; }
        public String Picture { get; set; }
    }
}
